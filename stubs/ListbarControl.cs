// Stand-in for the Listbar control, and for the runtime's COM layer that gives out a control's
// DSSListbarEvents_Event: neither exists on these machines. Its connection point is native
// (connection_point.c), so that the provider's Marshal.ReleaseComObject meets a real RCW.
namespace Listbar.Stubs
{
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    
    
    /// <summary>
    /// A Listbar control with one connection point, for DSSListbarEvents, that fires its events to
    /// every advised sink.
    /// </summary>
    public class ListbarControl : IConnectionPointContainer
    {
        
        /// <summary>
        /// The HRESULT of a connection point that the control does not have.
        /// </summary>
        public const int CONNECT_E_NOCONNECTION = unchecked((int)0x80040200);
        
        private readonly IntPtr m_ConnectionPoint = listbar_cp_create();
        
        private DSSListbarEvents_Event m_Events;
        
        [DllImport("listbarcp")]
        private static extern IntPtr listbar_cp_create();
        
        [DllImport("listbarcp")]
        private static extern int listbar_cp_sinks(IntPtr connectionPoint, IntPtr[] sinks, int max);
        
        /// <summary>
        /// The control's events, as the runtime gives them for a cast of the control object to
        /// DSSListbarEvents_Event: one provider, made on first use.
        /// </summary>
        public DSSListbarEvents_Event Events
        {
            get { return m_Events ?? (m_Events = EventsOf(this)); }
        }
        
        /// <summary>
        /// How many references the native connection point holds: one is the control's own.
        /// </summary>
        public int ConnectionPointReferences
        {
            get
            {
                Marshal.AddRef(m_ConnectionPoint);
                return Marshal.Release(m_ConnectionPoint);
            }
        }
        
        /// <summary>
        /// The runtime's part: creates the provider that DSSListbarEvents_Event's
        /// ComEventInterfaceAttribute names, with source as its source object.
        /// </summary>
        public static DSSListbarEvents_Event EventsOf(object source)
        {
            ComEventInterfaceAttribute attribute = (ComEventInterfaceAttribute)Attribute.GetCustomAttribute(typeof(DSSListbarEvents_Event), typeof(ComEventInterfaceAttribute));
            return (DSSListbarEvents_Event)Activator.CreateInstance(attribute.EventProvider, source);
        }
        
        /// <summary>
        /// Answers the native connection point for DSSListbarEvents, and CONNECT_E_NOCONNECTION
        /// for any other interface.
        /// </summary>
        public void FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP)
        {
            if (riid != typeof(DSSListbarEvents).GUID)
                throw new COMException("The control has no connection point for " + riid, CONNECT_E_NOCONNECTION);
            ppCP = (IConnectionPoint)Marshal.GetObjectForIUnknown(m_ConnectionPoint);
        }
        
        public void EnumConnectionPoints(out IEnumConnectionPoints ppEnum)
        {
            throw new NotImplementedException();
        }
        
        /// <summary>
        /// Fires an event: makes the call on every sink advised when it starts.
        /// </summary>
        public void Fire(Action<DSSListbarEvents> call)
        {
            IntPtr[] sinks = new IntPtr[64];
            int count = listbar_cp_sinks(m_ConnectionPoint, sinks, sinks.Length);
            for (int i = 0; i < count; i++)
                call((DSSListbarEvents)Marshal.GetObjectForIUnknown(sinks[i]));
        }
    }
    
    /// <summary>
    /// An object that the control's events carry: a group, a list item, drag data or a return value.
    /// </summary>
    public class ListbarObject : SSGroup, SSListItem, SSDataObject, SSReturnLong, SSReturnBoolean, SSReturnShort
    {
        
        private readonly string m_Name;
        
        public ListbarObject(string name)
        {
            m_Name = name;
        }
        
        public override string ToString()
        {
            return m_Name;
        }
    }
}
