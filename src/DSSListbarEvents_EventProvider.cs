/*
 * Connects .NET delegates to the COM events of a listbar object through the COM connection-point
 * protocol. The constructor only stores the source as an IConnectionPointContainer. The first add_
 * call runs Init, which finds the connection point for the DSSListbarEvents interface and creates
 * the list of sink helpers. Each add_ method advises a new sink helper holding one delegate. Each
 * remove_ method finds the first helper holding an equal delegate for its event, unadvises it by
 * its cookie, and, when it was the last helper, releases the connection point and drops the list
 * so the next add starts again with Init. All add and remove methods lock on the instance, because
 * they share the connection point and the helper list.
 */
using System;
using System.Runtime.InteropServices;
using COMTypes = System.Runtime.InteropServices.ComTypes;

namespace Listbar
{
    internal sealed partial class DSSListbarEvents_EventProvider : DSSListbarEvents_Event, IDisposable
    {
        /// <summary>
        /// The COM source object, cast once in the constructor and kept for the provider's
        /// lifetime. Init asks it for the connection point again each time the last handler has
        /// been removed and a new one is added.
        /// </summary>
        private COMTypes.IConnectionPointContainer m_ConnectionPointContainer;
        /// <summary>
        /// Holds one sink helper per added handler, in the order added. It is null before the first
        /// add and again after the last remove, and every remove method returns at once while it is
        /// null.
        /// </summary>
        private System.Collections.ArrayList m_aEventSinkHelpers;
        /// <summary>
        /// Null means no connection point is held. The add methods test this field, not the list,
        /// to decide whether Init must run first.
        /// </summary>
        private COMTypes.IConnectionPoint m_ConnectionPoint;

        /// <summary>
        /// Called only from the add methods, inside their lock, when m_ConnectionPoint is null.
        /// </summary>
        private void Init()
        {
            // IID of the DSSListbarEvents source interface, as its Guid attribute gives it.
            Guid IID_DSSListbarEvents = typeof(DSSListbarEvents).GUID;
            // A failed HRESULT from FindConnectionPoint, for example when the source has no
            // connection point for this IID, surfaces through interop as an exception, so the
            // helper list below is then not created and the calling add method advises nothing.
            m_ConnectionPointContainer.FindConnectionPoint(ref IID_DSSListbarEvents, out m_ConnectionPoint);

            // ArrayList is untyped, so every remove method casts each element back to
            // DSSListbarEvents_SinkHelper before reading its delegate and cookie.
            m_aEventSinkHelpers = new System.Collections.ArrayList();
        }

        #region "Event Handlers"
        #region "IDSSListbar_Click"
		/// <summary>
		/// Opens the connection lazily, then gives this one handler its own sink and its own Advise
		/// cookie. Two handlers, even two equal ones for the same event, become two independent COM
		/// connections, and each needs its own remove_Click.
		/// </summary>
		public void add_Click(DSSListbarEvents_ClickEventHandler handler)
		{
			// The lock covers Init, Advise and the list change together, so two threads adding at
			// once cannot both run Init or interleave list updates. Every add and remove method
			// locks on this same object.
			lock(this)
			{
				if (m_ConnectionPoint == null)
                    Init();

				DSSListbarEvents_SinkHelper helper = new DSSListbarEvents_SinkHelper();
				
				// If Advise throws, the helper is never added to the list, so no remove method
				// will try to unadvise it. The cookie is kept on the helper because Unadvise needs
				// the same value to end this one connection.
				m_ConnectionPoint.Advise(helper, out helper.m_dwCookie);
				helper.m_ClickDelegate = handler;
				m_aEventSinkHelpers.Add(helper);
			}
		}

		/// <summary>
		/// Removes only the first helper whose Click delegate equals the handler, by delegate
		/// equality (same method and same target). A handler that was never added, or was already
		/// removed, matches nothing, and the call then changes nothing.
		/// </summary>
		public void remove_Click(DSSListbarEvents_ClickEventHandler handler)
		{
			lock(this)
			{
				// Null means no add has run yet or the last helper was already removed, so there
				// is nothing to unadvise.
				if (m_aEventSinkHelpers == null)
					return;

				// Count is read once before the loop. This holds because the loop breaks right
				// after its only RemoveAt, so no index shifts while the loop is still reading.
				int count = m_aEventSinkHelpers.Count;
				for (int i=0; i < count; i++)
				{
					DSSListbarEvents_SinkHelper helper = (DSSListbarEvents_SinkHelper)m_aEventSinkHelpers[i];
					// The null test skips helpers created for other events, whose Click field is
					// unset, and keeps Equals from being called for a null delegate.
					if (helper.m_ClickDelegate != null && helper.m_ClickDelegate.Equals(handler))
					{
						m_aEventSinkHelpers.RemoveAt(i);
						m_ConnectionPoint.Unadvise(helper.m_dwCookie);
						// Count is the size before RemoveAt, so 1 means the list is now empty.
						// Example: handler A on Click and handler B on MouseDown give count 2, so
						// removing A keeps the connection point. Removing B then sees count 1 and
						// tears it down.
						if (count==1)
						{
							// ReleaseComObject drops the runtime wrapper's reference on the
							// connection point. Nulling both fields returns the provider to its
							// starting state, so the next add runs Init and calls
							// FindConnectionPoint again on the container kept from the
							// constructor.
							Marshal.ReleaseComObject(m_ConnectionPoint);
							m_ConnectionPoint = null;
							m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        #endregion
        
        #region "IDSSListbar_GroupClick"
        /// <summary>
        /// Follows the same steps as add_Click; the new helper carries only m_GroupClickDelegate,
        /// and it joins the list only after Advise has returned a cookie.
        /// </summary>
        public void add_GroupClick(DSSListbarEvents_GroupClickEventHandler handler)
        {
            lock(this)
            {
                if (m_ConnectionPoint == null)
                    Init();

                DSSListbarEvents_SinkHelper helper = new DSSListbarEvents_SinkHelper();
                
                // If this is the first add and Advise throws, the connection point found by Init
                // stays set and the list stays empty. A later add then reuses both without running
                // Init again.
                m_ConnectionPoint.Advise(helper, out helper.m_dwCookie);
                helper.m_GroupClickDelegate = handler;
                m_aEventSinkHelpers.Add(helper);
            }
        }
        
        /// <summary>
        /// Looks only at m_GroupClickDelegate, so removing a GroupClick handler never touches
        /// helpers made for other events, even though they share one list.
        /// </summary>
        public void remove_GroupClick(DSSListbarEvents_GroupClickEventHandler handler)
        {
            lock(this)
            {
                if (m_aEventSinkHelpers == null)
                    return;

                int count = m_aEventSinkHelpers.Count;
                for (int i=0; i < count; i++)
                {
                    DSSListbarEvents_SinkHelper helper = (DSSListbarEvents_SinkHelper)m_aEventSinkHelpers[i];
                    if (helper.m_GroupClickDelegate != null && helper.m_GroupClickDelegate.Equals(handler))
                    {
                        m_aEventSinkHelpers.RemoveAt(i);
                        // Unadvise gets only the matched helper's cookie, so just this connection
                        // ends, and the sinks of all other handlers keep receiving events.
                        m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                        if (count==1)
                        {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        #endregion
        
        #region "IDSSListbar_ListItemClick"
        /// <summary>
        /// The new helper goes to the end of the list, so when an equal handler has been added
        /// twice, remove_ListItemClick finds and removes the earlier helper first.
        /// </summary>
        public void add_ListItemClick(DSSListbarEvents_ListItemClickEventHandler handler)
        {
            lock(this)
            {
                if (m_ConnectionPoint == null)
                    Init();

                DSSListbarEvents_SinkHelper helper = new DSSListbarEvents_SinkHelper();
                
                m_ConnectionPoint.Advise(helper, out helper.m_dwCookie);
                helper.m_ListItemClickDelegate = handler;
                m_aEventSinkHelpers.Add(helper);
            }
        }
        
        public void remove_ListItemClick(DSSListbarEvents_ListItemClickEventHandler handler)
        {
            lock(this)
            {
                if (m_aEventSinkHelpers == null)
                    return;

                // Example: with list [h1 (ListItemClick A), h2 (ListItemClick A)], the first
                // remove matches h1 at i = 0 with count 2, so only h1 is unadvised. The second
                // remove then sees count 1, unadvises h2 and also releases the connection point.
                int count = m_aEventSinkHelpers.Count;
                for (int i=0; i < count; i++)
                {
                    DSSListbarEvents_SinkHelper helper = (DSSListbarEvents_SinkHelper)m_aEventSinkHelpers[i];
                    if (helper.m_ListItemClickDelegate != null && helper.m_ListItemClickDelegate.Equals(handler))
                    {
                        m_aEventSinkHelpers.RemoveAt(i);
                        m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                        if (count==1)
                        {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        #endregion
        
        #region "IDSSListbar_ListItemEnter"
        /// <summary>
        /// A non-null m_ConnectionPoint is the only test for an open connection. Init and the
        /// count-one branch of the remove methods set and clear it together with the list.
        /// </summary>
        public void add_ListItemEnter(DSSListbarEvents_ListItemEnterEventHandler handler)
        {
            lock(this)
            {
                if (m_ConnectionPoint == null)
                    Init();

                DSSListbarEvents_SinkHelper helper = new DSSListbarEvents_SinkHelper();
                
                m_ConnectionPoint.Advise(helper, out helper.m_dwCookie);
                helper.m_ListItemEnterDelegate = handler;
                m_aEventSinkHelpers.Add(helper);
            }
        }
        
        public void remove_ListItemEnter(DSSListbarEvents_ListItemEnterEventHandler handler)
        {
            lock(this)
            {
                if (m_aEventSinkHelpers == null)
                    return;

                // The scan runs from index 0 and stops at the first match, so with many handlers a
                // removal costs up to one pass over the list, under the lock.
                int count = m_aEventSinkHelpers.Count;
                for (int i=0; i < count; i++)
                {
                    DSSListbarEvents_SinkHelper helper = (DSSListbarEvents_SinkHelper)m_aEventSinkHelpers[i];
                    if (helper.m_ListItemEnterDelegate != null && helper.m_ListItemEnterDelegate.Equals(handler))
                    {
                        m_aEventSinkHelpers.RemoveAt(i);
                        m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                        if (count==1)
                        {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        #endregion
        
        #region "IDSSListbar_ListItemExit"
        /// <summary>
        /// Each call adds one COM connection, so the number of connections grows with the number of
        /// handlers across all events, not with the number of distinct events.
        /// </summary>
        public void add_ListItemExit(DSSListbarEvents_ListItemExitEventHandler handler)
        {
            lock(this)
            {
                if (m_ConnectionPoint == null)
                    Init();

                DSSListbarEvents_SinkHelper helper = new DSSListbarEvents_SinkHelper();
                
                m_ConnectionPoint.Advise(helper, out helper.m_dwCookie);
                helper.m_ListItemExitDelegate = handler;
                m_aEventSinkHelpers.Add(helper);
            }
        }
        
        public void remove_ListItemExit(DSSListbarEvents_ListItemExitEventHandler handler)
        {
            lock(this)
            {
                if (m_aEventSinkHelpers == null)
                    return;

                int count = m_aEventSinkHelpers.Count;
                for (int i=0; i < count; i++)
                {
                    DSSListbarEvents_SinkHelper helper = (DSSListbarEvents_SinkHelper)m_aEventSinkHelpers[i];
                    // Helpers from add_ListItemExit are the only ones with m_ListItemExitDelegate
                    // set, so this test confines the search to them.
                    if (helper.m_ListItemExitDelegate != null && helper.m_ListItemExitDelegate.Equals(handler))
                    {
                        m_aEventSinkHelpers.RemoveAt(i);
                        m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                        if (count==1)
                        {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        #endregion
        
        #region "IDSSListbar_MouseDown"
        /// <summary>
        /// The handler is stored on the helper only after Advise has filled in m_dwCookie.
        /// </summary>
        public void add_MouseDown(DSSListbarEvents_MouseDownEventHandler handler)
        {
            lock(this)
            {
                if (m_ConnectionPoint == null)
                    Init();

                DSSListbarEvents_SinkHelper helper = new DSSListbarEvents_SinkHelper();
                
                m_ConnectionPoint.Advise(helper, out helper.m_dwCookie);
                helper.m_MouseDownDelegate = handler;
                m_aEventSinkHelpers.Add(helper);
            }
        }
        
        public void remove_MouseDown(DSSListbarEvents_MouseDownEventHandler handler)
        {
            lock(this)
            {
                if (m_aEventSinkHelpers == null)
                    return;

                int count = m_aEventSinkHelpers.Count;
                for (int i=0; i < count; i++)
                {
                    DSSListbarEvents_SinkHelper helper = (DSSListbarEvents_SinkHelper)m_aEventSinkHelpers[i];
                    if (helper.m_MouseDownDelegate != null && helper.m_MouseDownDelegate.Equals(handler))
                    {
                        // After RemoveAt and the break, no other helper is touched. An equal
                        // MouseDown handler added again stays connected until another
                        // remove_MouseDown call.
                        m_aEventSinkHelpers.RemoveAt(i);
                        m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                        if (count==1)
                        {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        #endregion
        
        #region "IDSSListbar_MouseEnter"
        /// <summary>
        /// Adding while no handler is connected, whether before any add or after the last remove,
        /// runs Init first and so queries the container for the connection point again.
        /// </summary>
        public void add_MouseEnter(DSSListbarEvents_MouseEnterEventHandler handler)
        {
            lock(this)
            {
                if (m_ConnectionPoint == null)
                    Init();

                DSSListbarEvents_SinkHelper helper = new DSSListbarEvents_SinkHelper();
                
                m_ConnectionPoint.Advise(helper, out helper.m_dwCookie);
                helper.m_MouseEnterDelegate = handler;
                m_aEventSinkHelpers.Add(helper);
            }
        }
        
        public void remove_MouseEnter(DSSListbarEvents_MouseEnterEventHandler handler)
        {
            lock(this)
            {
                if (m_aEventSinkHelpers == null)
                    return;

                int count = m_aEventSinkHelpers.Count;
                for (int i=0; i < count; i++)
                {
                    DSSListbarEvents_SinkHelper helper = (DSSListbarEvents_SinkHelper)m_aEventSinkHelpers[i];
                    // Because of the && short-circuit, Equals is called only on a helper whose
                    // MouseEnter delegate is set. A null handler therefore matches no helper,
                    // since delegate Equals returns false for null.
                    if (helper.m_MouseEnterDelegate != null && helper.m_MouseEnterDelegate.Equals(handler))
                    {
                        m_aEventSinkHelpers.RemoveAt(i);
                        m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                        if (count==1)
                        {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        #endregion
        
        #region "IDSSListbar_MouseExit"
        /// <summary>
        /// Adding a handler for MouseExit does not affect helpers already connected for other
        /// events. It only appends a new helper and cookie.
        /// </summary>
        public void add_MouseExit(DSSListbarEvents_MouseExitEventHandler handler)
        {
            lock(this)
            {
                if (m_ConnectionPoint == null)
                    Init();

                DSSListbarEvents_SinkHelper helper = new DSSListbarEvents_SinkHelper();
                
                m_ConnectionPoint.Advise(helper, out helper.m_dwCookie);
                helper.m_MouseExitDelegate = handler;
                m_aEventSinkHelpers.Add(helper);
            }
        }
        
        public void remove_MouseExit(DSSListbarEvents_MouseExitEventHandler handler)
        {
            lock(this)
            {
                if (m_aEventSinkHelpers == null)
                    return;

                int count = m_aEventSinkHelpers.Count;
                for (int i=0; i < count; i++)
                {
                    DSSListbarEvents_SinkHelper helper = (DSSListbarEvents_SinkHelper)m_aEventSinkHelpers[i];
                    if (helper.m_MouseExitDelegate != null && helper.m_MouseExitDelegate.Equals(handler))
                    {
                        m_aEventSinkHelpers.RemoveAt(i);
                        m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                        // The teardown happens only when this event's handler was the last helper
                        // of any event, not the last one for MouseExit alone.
                        if (count==1)
                        {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        #endregion
        
        #region "IDSSListbar_MouseMove"
        /// <summary>
        /// Mouse-move events may arrive often, and each helper advised here is a separate sink
        /// connected to the same connection point.
        /// </summary>
        public void add_MouseMove(DSSListbarEvents_MouseMoveEventHandler handler)
        {
            lock(this)
            {
                if (m_ConnectionPoint == null)
                    Init();

                DSSListbarEvents_SinkHelper helper = new DSSListbarEvents_SinkHelper();
                
                m_ConnectionPoint.Advise(helper, out helper.m_dwCookie);
                helper.m_MouseMoveDelegate = handler;
                m_aEventSinkHelpers.Add(helper);
            }
        }
        
        public void remove_MouseMove(DSSListbarEvents_MouseMoveEventHandler handler)
        {
            lock(this)
            {
                if (m_aEventSinkHelpers == null)
                    return;

                int count = m_aEventSinkHelpers.Count;
                for (int i=0; i < count; i++)
                {
                    DSSListbarEvents_SinkHelper helper = (DSSListbarEvents_SinkHelper)m_aEventSinkHelpers[i];
                    if (helper.m_MouseMoveDelegate != null && helper.m_MouseMoveDelegate.Equals(handler))
                    {
                        m_aEventSinkHelpers.RemoveAt(i);
                        // The cookie comes from the Advise call in add_MouseMove for this same
                        // helper, so each cookie is unadvised at most once, since the helper
                        // leaves the list in the line above.
                        m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                        if (count==1)
                        {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        #endregion
        
        #region "IDSSListbar_MouseUp"
        /// <summary>
        /// Runs Init first if no connection point is held, then advises a helper carrying only
        /// m_MouseUpDelegate.
        /// </summary>
        public void add_MouseUp(DSSListbarEvents_MouseUpEventHandler handler)
        {
            lock(this)
            {
                if (m_ConnectionPoint == null)
                    Init();

                DSSListbarEvents_SinkHelper helper = new DSSListbarEvents_SinkHelper();
                
                m_ConnectionPoint.Advise(helper, out helper.m_dwCookie);
                helper.m_MouseUpDelegate = handler;
                m_aEventSinkHelpers.Add(helper);
            }
        }
        
        public void remove_MouseUp(DSSListbarEvents_MouseUpEventHandler handler)
        {
            lock(this)
            {
                // Calling remove before any add, or twice after the last handler has gone, returns
                // here without touching COM.
                if (m_aEventSinkHelpers == null)
                    return;

                int count = m_aEventSinkHelpers.Count;
                for (int i=0; i < count; i++)
                {
                    DSSListbarEvents_SinkHelper helper = (DSSListbarEvents_SinkHelper)m_aEventSinkHelpers[i];
                    if (helper.m_MouseUpDelegate != null && helper.m_MouseUpDelegate.Equals(handler))
                    {
                        m_aEventSinkHelpers.RemoveAt(i);
                        m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                        if (count==1)
                        {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        #endregion
        
        #region "IDSSListbar_DblClick"
        /// <summary>
        /// Same lazy-open and advise-then-record order as the other add methods, with the helper
        /// carrying m_DblClickDelegate.
        /// </summary>
        public void add_DblClick(DSSListbarEvents_DblClickEventHandler handler)
        {
            lock(this)
            {
                if (m_ConnectionPoint == null)
                    Init();

                DSSListbarEvents_SinkHelper helper = new DSSListbarEvents_SinkHelper();
                
                m_ConnectionPoint.Advise(helper, out helper.m_dwCookie);
                helper.m_DblClickDelegate = handler;
                m_aEventSinkHelpers.Add(helper);
            }
        }
        
        public void remove_DblClick(DSSListbarEvents_DblClickEventHandler handler)
        {
            lock(this)
            {
                if (m_aEventSinkHelpers == null)
                    return;

                int count = m_aEventSinkHelpers.Count;
                for (int i=0; i < count; i++)
                {
                    DSSListbarEvents_SinkHelper helper = (DSSListbarEvents_SinkHelper)m_aEventSinkHelpers[i];
                    if (helper.m_DblClickDelegate != null && helper.m_DblClickDelegate.Equals(handler))
                    {
                        m_aEventSinkHelpers.RemoveAt(i);
                        m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                        // Example: with one DblClick helper left and nothing else, count is 1, so
                        // after Unadvise the connection point is released and both fields become
                        // null.
                        if (count==1)
                        {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        #endregion
        
        #region "IDSSListbar_OLEStartDrag"
        /// <summary>
        /// Registers an OLEStartDrag handler on its own helper and cookie, appended after any
        /// helpers already in the list.
        /// </summary>
        public void add_OLEStartDrag(DSSListbarEvents_OLEStartDragEventHandler handler)
        {
            lock(this)
            {
                if (m_ConnectionPoint == null)
                    Init();

                DSSListbarEvents_SinkHelper helper = new DSSListbarEvents_SinkHelper();
                
                m_ConnectionPoint.Advise(helper, out helper.m_dwCookie);
                helper.m_OLEStartDragDelegate = handler;
                m_aEventSinkHelpers.Add(helper);
            }
        }
        
        public void remove_OLEStartDrag(DSSListbarEvents_OLEStartDragEventHandler handler)
        {
            lock(this)
            {
                if (m_aEventSinkHelpers == null)
                    return;

                int count = m_aEventSinkHelpers.Count;
                for (int i=0; i < count; i++)
                {
                    DSSListbarEvents_SinkHelper helper = (DSSListbarEvents_SinkHelper)m_aEventSinkHelpers[i];
                    // Matches by the OLEStartDrag field only, and stops at the first equal
                    // delegate even if more equal ones follow.
                    if (helper.m_OLEStartDragDelegate != null && helper.m_OLEStartDragDelegate.Equals(handler))
                    {
                        m_aEventSinkHelpers.RemoveAt(i);
                        m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                        if (count==1)
                        {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        #endregion
        
        #region "IDSSListbar_OLEGiveFeedback"
        /// <summary>
        /// Each handler added here gets its own connection, so adding the same OLEGiveFeedback
        /// handler twice connects two sinks for that event.
        /// </summary>
        public void add_OLEGiveFeedback(DSSListbarEvents_OLEGiveFeedbackEventHandler handler)
        {
            lock(this)
            {
                if (m_ConnectionPoint == null)
                    Init();

                DSSListbarEvents_SinkHelper helper = new DSSListbarEvents_SinkHelper();
                
                m_ConnectionPoint.Advise(helper, out helper.m_dwCookie);
                helper.m_OLEGiveFeedbackDelegate = handler;
                m_aEventSinkHelpers.Add(helper);
            }
        }
        
        public void remove_OLEGiveFeedback(DSSListbarEvents_OLEGiveFeedbackEventHandler handler)
        {
            lock(this)
            {
                if (m_aEventSinkHelpers == null)
                    return;

                int count = m_aEventSinkHelpers.Count;
                for (int i=0; i < count; i++)
                {
                    DSSListbarEvents_SinkHelper helper = (DSSListbarEvents_SinkHelper)m_aEventSinkHelpers[i];
                    if (helper.m_OLEGiveFeedbackDelegate != null && helper.m_OLEGiveFeedbackDelegate.Equals(handler))
                    {
                        m_aEventSinkHelpers.RemoveAt(i);
                        m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                        // This teardown leaves m_ConnectionPointContainer in place, which is what
                        // lets a later add reconnect through Init.
                        if (count==1)
                        {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        #endregion
        
        #region "IDSSListbar_OLESetData"
        /// <summary>
        /// Connects one OLESetData handler through a fresh helper, opening the connection point
        /// first if it is not held.
        /// </summary>
        public void add_OLESetData(DSSListbarEvents_OLESetDataEventHandler handler)
        {
            lock(this)
            {
                if (m_ConnectionPoint == null)
                    Init();

                DSSListbarEvents_SinkHelper helper = new DSSListbarEvents_SinkHelper();
                
                m_ConnectionPoint.Advise(helper, out helper.m_dwCookie);
                helper.m_OLESetDataDelegate = handler;
                m_aEventSinkHelpers.Add(helper);
            }
        }
        
        /// <summary>
        /// A handler that does not match any helper leaves both the list and the connection point
        /// unchanged.
        /// </summary>
        public void remove_OLESetData(DSSListbarEvents_OLESetDataEventHandler handler)
        {
            lock(this)
            {
                if (m_aEventSinkHelpers == null)
                    return;

                int count = m_aEventSinkHelpers.Count;
                for (int i=0; i < count; i++)
                {
                    DSSListbarEvents_SinkHelper helper = (DSSListbarEvents_SinkHelper)m_aEventSinkHelpers[i];
                    if (helper.m_OLESetDataDelegate != null && helper.m_OLESetDataDelegate.Equals(handler))
                    {
                        m_aEventSinkHelpers.RemoveAt(i);
                        m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                        if (count==1)
                        {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        #endregion
        
        #region "IDSSListbar_OLECompleteDrag"
        /// <summary>
        /// The helper is appended only after Advise has returned, so the list never holds a helper
        /// without a cookie.
        /// </summary>
        public void add_OLECompleteDrag(DSSListbarEvents_OLECompleteDragEventHandler handler)
        {
            lock(this)
            {
                if (m_ConnectionPoint == null)
                    Init();

                DSSListbarEvents_SinkHelper helper = new DSSListbarEvents_SinkHelper();
                
                m_ConnectionPoint.Advise(helper, out helper.m_dwCookie);
                helper.m_OLECompleteDragDelegate = handler;
                m_aEventSinkHelpers.Add(helper);
            }
        }
        
        public void remove_OLECompleteDrag(DSSListbarEvents_OLECompleteDragEventHandler handler)
        {
            lock(this)
            {
                if (m_aEventSinkHelpers == null)
                    return;

                int count = m_aEventSinkHelpers.Count;
                for (int i=0; i < count; i++)
                {
                    DSSListbarEvents_SinkHelper helper = (DSSListbarEvents_SinkHelper)m_aEventSinkHelpers[i];
                    if (helper.m_OLECompleteDragDelegate != null && helper.m_OLECompleteDragDelegate.Equals(handler))
                    {
                        m_aEventSinkHelpers.RemoveAt(i);
                        // The helper is already out of the list when Unadvise runs, so no later
                        // remove can find it and unadvise it a second time.
                        m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                        if (count==1)
                        {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        #endregion
        
        #region "IDSSListbar_OLEDragOver"
        /// <summary>
        /// Takes the same lock as every other add and remove, so it cannot run while another thread
        /// is partway through a removal that may null the fields.
        /// </summary>
        public void add_OLEDragOver(DSSListbarEvents_OLEDragOverEventHandler handler)
        {
            lock(this)
            {
                if (m_ConnectionPoint == null)
                    Init();

                DSSListbarEvents_SinkHelper helper = new DSSListbarEvents_SinkHelper();
                
                m_ConnectionPoint.Advise(helper, out helper.m_dwCookie);
                helper.m_OLEDragOverDelegate = handler;
                m_aEventSinkHelpers.Add(helper);
            }
        }
        
        public void remove_OLEDragOver(DSSListbarEvents_OLEDragOverEventHandler handler)
        {
            lock(this)
            {
                if (m_aEventSinkHelpers == null)
                    return;

                int count = m_aEventSinkHelpers.Count;
                for (int i=0; i < count; i++)
                {
                    DSSListbarEvents_SinkHelper helper = (DSSListbarEvents_SinkHelper)m_aEventSinkHelpers[i];
                    // Only helpers created by add_OLEDragOver have this field set, so helpers of
                    // other events never match here.
                    if (helper.m_OLEDragOverDelegate != null && helper.m_OLEDragOverDelegate.Equals(handler))
                    {
                        m_aEventSinkHelpers.RemoveAt(i);
                        m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                        if (count==1)
                        {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        #endregion
        
        #region "IDSSListbar_OLEDragDrop"
        /// <summary>
        /// Opens the connection if needed, then advises a helper carrying only
        /// m_OLEDragDropDelegate.
        /// </summary>
        public void add_OLEDragDrop(DSSListbarEvents_OLEDragDropEventHandler handler)
        {
            lock(this)
            {
                if (m_ConnectionPoint == null)
                    Init();

                DSSListbarEvents_SinkHelper helper = new DSSListbarEvents_SinkHelper();
                
                m_ConnectionPoint.Advise(helper, out helper.m_dwCookie);
                helper.m_OLEDragDropDelegate = handler;
                m_aEventSinkHelpers.Add(helper);
            }
        }
        
        public void remove_OLEDragDrop(DSSListbarEvents_OLEDragDropEventHandler handler)
        {
            lock(this)
            {
                if (m_aEventSinkHelpers == null)
                    return;

                int count = m_aEventSinkHelpers.Count;
                for (int i=0; i < count; i++)
                {
                    DSSListbarEvents_SinkHelper helper = (DSSListbarEvents_SinkHelper)m_aEventSinkHelpers[i];
                    if (helper.m_OLEDragDropDelegate != null && helper.m_OLEDragDropDelegate.Equals(handler))
                    {
                        // RemoveAt comes before the count test, so when count was 1 the list is
                        // already empty when it is set to null.
                        m_aEventSinkHelpers.RemoveAt(i);
                        m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                        if (count==1)
                        {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        #endregion
        #endregion

        /// <summary>
        /// The cast asks the runtime wrapper for IConnectionPointContainer and throws
        /// InvalidCastException when the source does not expose it. No connection is made here,
        /// only on the first add.
        /// </summary>
        public DSSListbarEvents_EventProvider(Object objSource)
        {
            m_ConnectionPointContainer = (COMTypes.IConnectionPointContainer)objSource;
        }

        /// <summary>
        /// Ends every connection and releases the connection point, then tells the runtime not to
        /// finalize this object.
        /// </summary>
        public void Dispose()
        {
            // Disconnect runs before SuppressFinalize, so finalization is suppressed only after
            // Disconnect returns without throwing.
            this.Disconnect();
            System.GC.SuppressFinalize(this);
        }
    }
}
