/*
 * Implements DSSListbarEvents_Event explicitly on the provider, so its events are reached only
 * through a DSSListbarEvents_Event reference such as the one EventsOf returns. Every add and
 * remove accessor passes the handler straight to the matching add_ or remove_ method and does
 * nothing else. Disconnect tears down under a lock on the provider: it ends each sink helper's
 * advise by its cookie, then releases the connection point, then clears both fields.
 */
namespace Listbar
{
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// The provider's DSSListbarEvents_Event half: each event's add and remove call the
    /// add_ and remove_ methods beside them.
    /// </summary>
    internal sealed partial class DSSListbarEvents_EventProvider
    {
        /// <summary>
        /// Removing null, a handler never added, or a handler added to another event leaves the
        /// Click sinks as they are, as the tests check.
        /// </summary>
        event DSSListbarEvents_ClickEventHandler DSSListbarEvents_Event.Click
        {
            add { this.add_Click(value); }
            remove { this.remove_Click(value); }
        }
        
        event DSSListbarEvents_GroupClickEventHandler DSSListbarEvents_Event.GroupClick
        {
            add { this.add_GroupClick(value); }
            remove { this.remove_GroupClick(value); }
        }
        
        event DSSListbarEvents_ListItemClickEventHandler DSSListbarEvents_Event.ListItemClick
        {
            add { this.add_ListItemClick(value); }
            remove { this.remove_ListItemClick(value); }
        }
        
        event DSSListbarEvents_ListItemEnterEventHandler DSSListbarEvents_Event.ListItemEnter
        {
            add { this.add_ListItemEnter(value); }
            remove { this.remove_ListItemEnter(value); }
        }
        
        event DSSListbarEvents_ListItemExitEventHandler DSSListbarEvents_Event.ListItemExit
        {
            add { this.add_ListItemExit(value); }
            remove { this.remove_ListItemExit(value); }
        }
        
        event DSSListbarEvents_MouseDownEventHandler DSSListbarEvents_Event.MouseDown
        {
            add { this.add_MouseDown(value); }
            remove { this.remove_MouseDown(value); }
        }
        
        event DSSListbarEvents_MouseEnterEventHandler DSSListbarEvents_Event.MouseEnter
        {
            add { this.add_MouseEnter(value); }
            remove { this.remove_MouseEnter(value); }
        }
        
        event DSSListbarEvents_MouseExitEventHandler DSSListbarEvents_Event.MouseExit
        {
            add { this.add_MouseExit(value); }
            remove { this.remove_MouseExit(value); }
        }
        
        event DSSListbarEvents_MouseMoveEventHandler DSSListbarEvents_Event.MouseMove
        {
            add { this.add_MouseMove(value); }
            remove { this.remove_MouseMove(value); }
        }
        
        event DSSListbarEvents_MouseUpEventHandler DSSListbarEvents_Event.MouseUp
        {
            add { this.add_MouseUp(value); }
            remove { this.remove_MouseUp(value); }
        }
        
        event DSSListbarEvents_DblClickEventHandler DSSListbarEvents_Event.DblClick
        {
            add { this.add_DblClick(value); }
            remove { this.remove_DblClick(value); }
        }
        
        event DSSListbarEvents_OLEStartDragEventHandler DSSListbarEvents_Event.OLEStartDrag
        {
            add { this.add_OLEStartDrag(value); }
            remove { this.remove_OLEStartDrag(value); }
        }
        
        event DSSListbarEvents_OLEGiveFeedbackEventHandler DSSListbarEvents_Event.OLEGiveFeedback
        {
            add { this.add_OLEGiveFeedback(value); }
            remove { this.remove_OLEGiveFeedback(value); }
        }
        
        event DSSListbarEvents_OLESetDataEventHandler DSSListbarEvents_Event.OLESetData
        {
            add { this.add_OLESetData(value); }
            remove { this.remove_OLESetData(value); }
        }
        
        event DSSListbarEvents_OLECompleteDragEventHandler DSSListbarEvents_Event.OLECompleteDrag
        {
            add { this.add_OLECompleteDrag(value); }
            remove { this.remove_OLECompleteDrag(value); }
        }
        
        /// <summary>
        /// The handler type keeps the ref parameters, so a handler added here can write values back
        /// to the control that fires it.
        /// </summary>
        event DSSListbarEvents_OLEDragOverEventHandler DSSListbarEvents_Event.OLEDragOver
        {
            add { this.add_OLEDragOver(value); }
            remove { this.remove_OLEDragOver(value); }
        }
        
        event DSSListbarEvents_OLEDragDropEventHandler DSSListbarEvents_Event.OLEDragDrop
        {
            add { this.add_OLEDragDrop(value); }
            remove { this.remove_OLEDragDrop(value); }
        }
        
        /// <summary>
        /// Ends every connection still made and releases the connection point, so the provider is
        /// as new and the next add finds the connection point again. With nothing connected it does
        /// nothing. Dispose calls it.
        /// </summary>
        private void Disconnect()
        {
            // Locking the provider instance keeps the check, the Unadvise loop and the clearing
            // together for any code that locks the same object.
            lock(this)
            {
                // A provider with nothing connected, or one already disconnected, returns here;
                // the tests dispose twice and expect no error.
                if (m_ConnectionPoint == null)
                    return;
                
                // Each helper carries the cookie its Advise returned; Unadvise with that cookie
                // removes the sink, so the control's Fire no longer reaches it.
                foreach (DSSListbarEvents_SinkHelper helper in m_aEventSinkHelpers)
                    m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                // Must follow the loop, which still calls through this object. It drops the
                // runtime wrapper's reference, so the tests see ConnectionPointReferences back at
                // 1.
                Marshal.ReleaseComObject(m_ConnectionPoint);
                m_ConnectionPoint = null;
                // With both fields null, the check above treats the provider as unconnected.
                m_aEventSinkHelpers = null;
            }
        }
    }
}
