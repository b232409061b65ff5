/*
 * Declares the .NET side of the control's events: one delegate per DSSListbarEvents method with
 * the same parameters, and an interface with one event per delegate. The ComEventInterface
 * attribute on that interface ties DSSListbarEvents to the provider type. ListbarControl.EventsOf
 * reads that attribute and creates the provider on a source object, and callers then add and
 * remove handlers through these events.
 */
namespace Listbar
{
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// One delegate per event, with the signature of its DSSListbarEvents method; by-ref
    /// arguments stay by-ref, so what a handler assigns flows back to the control.
    /// </summary>
    public delegate void DSSListbarEvents_ClickEventHandler();
    
    /// <summary>
    /// Arguments arrive in the order the control passes them: firing GroupClick with first and
    /// second makes the Recorder log GroupClick first second.
    /// </summary>
    public delegate void DSSListbarEvents_GroupClickEventHandler(SSGroup a, SSGroup b);
    
    public delegate void DSSListbarEvents_ListItemClickEventHandler(SSListItem a);
    
    public delegate void DSSListbarEvents_ListItemEnterEventHandler(SSListItem a);
    
    public delegate void DSSListbarEvents_ListItemExitEventHandler(SSListItem a);
    
    /// <summary>
    /// The four mouse delegates share one shape, two shorts then two ints, and differ only in the
    /// event they serve.
    /// </summary>
    public delegate void DSSListbarEvents_MouseDownEventHandler(short a, short b, int c, int d);
    
    public delegate void DSSListbarEvents_MouseEnterEventHandler(short a, short b, int c, int d);
    
    public delegate void DSSListbarEvents_MouseExitEventHandler(short a, short b, int c, int d);
    
    public delegate void DSSListbarEvents_MouseMoveEventHandler(short a, short b, int c, int d);
    
    public delegate void DSSListbarEvents_MouseUpEventHandler(short a, short b, int c, int d);
    
    public delegate void DSSListbarEvents_DblClickEventHandler();
    
    /// <summary>
    /// From here on the parameters are ref, so a handler's assignment replaces the control's
    /// variable; the Recorder turning data into data' is what the next event receives.
    /// </summary>
    public delegate void DSSListbarEvents_OLEStartDragEventHandler(ref SSDataObject a, ref SSReturnLong b);
    
    public delegate void DSSListbarEvents_OLEGiveFeedbackEventHandler(ref SSReturnLong a, ref SSReturnBoolean b);
    
    public delegate void DSSListbarEvents_OLESetDataEventHandler(ref SSDataObject a, ref SSReturnShort b);
    
    public delegate void DSSListbarEvents_OLECompleteDragEventHandler(ref SSReturnLong a);
    
    /// <summary>
    /// The only delegate with seven parameters; OLEDragDrop below has the same first six without
    /// the trailing SSReturnShort.
    /// </summary>
    public delegate void DSSListbarEvents_OLEDragOverEventHandler(ref SSDataObject a, ref SSReturnLong b, ref short c, ref short d, ref float e, ref float f, ref SSReturnShort g);
    
    public delegate void DSSListbarEvents_OLEDragDropEventHandler(ref SSDataObject a, ref SSReturnLong b, ref short c, ref short d, ref float e, ref float f);
    
    /// <summary>
    /// The control's events as .NET events. Casting a control object to this interface gives the
    /// provider that ComEventInterface names, built on that control.
    /// </summary>
    [ComEventInterface(typeof(DSSListbarEvents), typeof(DSSListbarEvents_EventProvider))]
    public interface DSSListbarEvents_Event
    {
        /// <summary>
        /// Adding one handler twice delivers each Click twice, as the tests check.
        /// </summary>
        event DSSListbarEvents_ClickEventHandler Click;
        
        event DSSListbarEvents_GroupClickEventHandler GroupClick;
        
        event DSSListbarEvents_ListItemClickEventHandler ListItemClick;
        
        event DSSListbarEvents_ListItemEnterEventHandler ListItemEnter;
        
        event DSSListbarEvents_ListItemExitEventHandler ListItemExit;
        
        event DSSListbarEvents_MouseDownEventHandler MouseDown;
        
        event DSSListbarEvents_MouseEnterEventHandler MouseEnter;
        
        event DSSListbarEvents_MouseExitEventHandler MouseExit;
        
        event DSSListbarEvents_MouseMoveEventHandler MouseMove;
        
        event DSSListbarEvents_MouseUpEventHandler MouseUp;
        
        event DSSListbarEvents_DblClickEventHandler DblClick;
        
        event DSSListbarEvents_OLEStartDragEventHandler OLEStartDrag;
        
        event DSSListbarEvents_OLEGiveFeedbackEventHandler OLEGiveFeedback;
        
        event DSSListbarEvents_OLESetDataEventHandler OLESetData;
        
        event DSSListbarEvents_OLECompleteDragEventHandler OLECompleteDrag;
        
        event DSSListbarEvents_OLEDragOverEventHandler OLEDragOver;
        
        event DSSListbarEvents_OLEDragDropEventHandler OLEDragDrop;
    }
}
