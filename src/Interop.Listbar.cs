/*
 * Receives calls on the DSSListbarEvents interface and relays each one to the matching delegate
 * held in a public field of DSSListbarEvents_SinkHelper. Every event method checks its own
 * delegate field and invokes it with the same arguments when it is set; when it is null, the call
 * does nothing. The delegate fields and the integer cookie are the only state. They start null or
 * zero and are public, so they can be assigned from outside after the helper is created through
 * its internal constructor. Methods with ref parameters pass those references straight through, so
 * any value a handler writes reaches the caller of the sink method.
 */
namespace Listbar
{
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    ///Support for COM event DSSListbarEvents.
    ///</summary>
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class DSSListbarEvents_SinkHelper : DSSListbarEvents
    {
        
        /// <summary>
        /// Each of the seventeen delegate fields backs the event method of the matching name, and a
        /// field left null makes that event a no-op. Because these are delegates, a field may hold
        /// several handlers, which run in the order they were added when the event fires.
        /// </summary>
        public DSSListbarEvents_ClickEventHandler m_ClickDelegate;
        
        public DSSListbarEvents_GroupClickEventHandler m_GroupClickDelegate;
        
        public DSSListbarEvents_ListItemClickEventHandler m_ListItemClickDelegate;
        
        public DSSListbarEvents_ListItemEnterEventHandler m_ListItemEnterDelegate;
        
        public DSSListbarEvents_ListItemExitEventHandler m_ListItemExitDelegate;
        
        public DSSListbarEvents_MouseDownEventHandler m_MouseDownDelegate;
        
        public DSSListbarEvents_MouseEnterEventHandler m_MouseEnterDelegate;
        
        public DSSListbarEvents_MouseExitEventHandler m_MouseExitDelegate;
        
        public DSSListbarEvents_MouseMoveEventHandler m_MouseMoveDelegate;
        
        public DSSListbarEvents_MouseUpEventHandler m_MouseUpDelegate;
        
        public DSSListbarEvents_DblClickEventHandler m_DblClickDelegate;
        
        public DSSListbarEvents_OLEStartDragEventHandler m_OLEStartDragDelegate;
        
        public DSSListbarEvents_OLEGiveFeedbackEventHandler m_OLEGiveFeedbackDelegate;
        
        public DSSListbarEvents_OLESetDataEventHandler m_OLESetDataDelegate;
        
        public DSSListbarEvents_OLECompleteDragEventHandler m_OLECompleteDragDelegate;
        
        public DSSListbarEvents_OLEDragOverEventHandler m_OLEDragOverDelegate;
        
        public DSSListbarEvents_OLEDragDropEventHandler m_OLEDragDropDelegate;
        
        /// <summary>
        /// The constructor sets this to zero, and no member of this class reads or changes it
        /// afterwards, so its value depends entirely on code outside the class.
        /// </summary>
        public int m_dwCookie;
        
        /// <summary>
        /// Because this is internal, only code in the same assembly can create the sink. Every
        /// delegate starts null, so no event reaches any handler until the matching field is
        /// assigned.
        /// </summary>
        internal DSSListbarEvents_SinkHelper()
        {
            this.m_dwCookie = 0;
            this.m_ClickDelegate = null;
            this.m_GroupClickDelegate = null;
            this.m_ListItemClickDelegate = null;
            this.m_ListItemEnterDelegate = null;
            this.m_ListItemExitDelegate = null;
            this.m_MouseDownDelegate = null;
            this.m_MouseEnterDelegate = null;
            this.m_MouseExitDelegate = null;
            this.m_MouseMoveDelegate = null;
            this.m_MouseUpDelegate = null;
            this.m_DblClickDelegate = null;
            this.m_OLEStartDragDelegate = null;
            this.m_OLEGiveFeedbackDelegate = null;
            this.m_OLESetDataDelegate = null;
            this.m_OLECompleteDragDelegate = null;
            this.m_OLEDragOverDelegate = null;
            this.m_OLEDragDropDelegate = null;
        }
        
        /// <summary>
        /// Parameterless events such as this one and DblClick forward nothing, and the null check
        /// prevents a NullReferenceException when no handler is set.
        /// </summary>
        public void Click()
        {
            if ((this.m_ClickDelegate != null))
            {
                this.m_ClickDelegate();
                return;
            }
        }
        
        /// <summary>
        /// Both group arguments go to the handler unchanged and in the same order.
        /// </summary>
        public void GroupClick(SSGroup a, SSGroup b)
        {
            if ((this.m_GroupClickDelegate != null))
            {
                this.m_GroupClickDelegate(a, b);
                return;
            }
        }
        
        public void ListItemClick(SSListItem a)
        {
            if ((this.m_ListItemClickDelegate != null))
            {
                this.m_ListItemClickDelegate(a);
                return;
            }
        }
        
        public void ListItemEnter(SSListItem a)
        {
            if ((this.m_ListItemEnterDelegate != null))
            {
                this.m_ListItemEnterDelegate(a);
                return;
            }
        }
        
        public void ListItemExit(SSListItem a)
        {
            if ((this.m_ListItemExitDelegate != null))
            {
                this.m_ListItemExitDelegate(a);
                return;
            }
        }
        
        /// <summary>
        /// The four values are passed through exactly as received, and the sink does no conversion
        /// or range checking on the short and int arguments.
        /// </summary>
        public void MouseDown(short a, short b, int c, int d)
        {
            if ((this.m_MouseDownDelegate != null))
            {
                this.m_MouseDownDelegate(a, b, c, d);
                return;
            }
        }
        
        public void MouseEnter(short a, short b, int c, int d)
        {
            if ((this.m_MouseEnterDelegate != null))
            {
                this.m_MouseEnterDelegate(a, b, c, d);
                return;
            }
        }
        
        public void MouseExit(short a, short b, int c, int d)
        {
            if ((this.m_MouseExitDelegate != null))
            {
                this.m_MouseExitDelegate(a, b, c, d);
                return;
            }
        }
        
        public void MouseMove(short a, short b, int c, int d)
        {
            if ((this.m_MouseMoveDelegate != null))
            {
                this.m_MouseMoveDelegate(a, b, c, d);
                return;
            }
        }
        
        public void MouseUp(short a, short b, int c, int d)
        {
            if ((this.m_MouseUpDelegate != null))
            {
                this.m_MouseUpDelegate(a, b, c, d);
                return;
            }
        }
        
        public void DblClick()
        {
            if ((this.m_DblClickDelegate != null))
            {
                this.m_DblClickDelegate();
                return;
            }
        }
        
        /// <summary>
        /// Because a and b are ref, a handler may replace either object and the new references flow
        /// back to the caller. With no handler set, both stay as they came in.
        /// </summary>
        public void OLEStartDrag(ref SSDataObject a, ref SSReturnLong b)
        {
            if ((this.m_OLEStartDragDelegate != null))
            {
                this.m_OLEStartDragDelegate(ref a, ref b);
                return;
            }
        }
        
        public void OLEGiveFeedback(ref SSReturnLong a, ref SSReturnBoolean b)
        {
            if ((this.m_OLEGiveFeedbackDelegate != null))
            {
                this.m_OLEGiveFeedbackDelegate(ref a, ref b);
                return;
            }
        }
        
        public void OLESetData(ref SSDataObject a, ref SSReturnShort b)
        {
            if ((this.m_OLESetDataDelegate != null))
            {
                this.m_OLESetDataDelegate(ref a, ref b);
                return;
            }
        }
        
        /// <summary>
        /// The single ref argument lets a handler write a replacement object that the caller then
        /// sees.
        /// </summary>
        public void OLECompleteDrag(ref SSReturnLong a)
        {
            if ((this.m_OLECompleteDragDelegate != null))
            {
                this.m_OLECompleteDragDelegate(ref a);
                return;
            }
        }
        
        /// <summary>
        /// All seven arguments are ref, including the two shorts and the two floats, so a handler
        /// can overwrite any of them and the caller sees the changes. If one handler in a multicast
        /// chain throws, later handlers are skipped and the exception leaves this method.
        /// </summary>
        public void OLEDragOver(ref SSDataObject a, ref SSReturnLong b, ref short c, ref short d, ref float e, ref float f, ref SSReturnShort g)
        {
            if ((this.m_OLEDragOverDelegate != null))
            {
                this.m_OLEDragOverDelegate(ref a, ref b, ref c, ref d, ref e, ref f, ref g);
                return;
            }
        }
        
        /// <summary>
        /// This takes the same arguments as OLEDragOver without the last one, and all six
        /// references pass straight through to the handler.
        /// </summary>
        public void OLEDragDrop(ref SSDataObject a, ref SSReturnLong b, ref short c, ref short d, ref float e, ref float f)
        {
            if ((this.m_OLEDragDropDelegate != null))
            {
                this.m_OLEDragDropDelegate(ref a, ref b, ref c, ref d, ref e, ref f);
                return;
            }
        }
    }
}
