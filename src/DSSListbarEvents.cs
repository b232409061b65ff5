namespace Listbar
{
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// The control's event source interface. A sink advised on the control's connection point for
    /// this IID receives every event as a call of one of these methods.
    /// </summary>
    [Guid("15138B53-7EB6-11D0-9BB7-0000C0F04C96")]
    public interface DSSListbarEvents
    {
        void Click();
        
        void GroupClick(SSGroup a, SSGroup b);
        
        void ListItemClick(SSListItem a);
        
        void ListItemEnter(SSListItem a);
        
        void ListItemExit(SSListItem a);
        
        void MouseDown(short a, short b, int c, int d);
        
        void MouseEnter(short a, short b, int c, int d);
        
        void MouseExit(short a, short b, int c, int d);
        
        void MouseMove(short a, short b, int c, int d);
        
        void MouseUp(short a, short b, int c, int d);
        
        void DblClick();
        
        void OLEStartDrag(ref SSDataObject a, ref SSReturnLong b);
        
        void OLEGiveFeedback(ref SSReturnLong a, ref SSReturnBoolean b);
        
        void OLESetData(ref SSDataObject a, ref SSReturnShort b);
        
        void OLECompleteDrag(ref SSReturnLong a);
        
        void OLEDragOver(ref SSDataObject a, ref SSReturnLong b, ref short c, ref short d, ref float e, ref float f, ref SSReturnShort g);
        
        void OLEDragDrop(ref SSDataObject a, ref SSReturnLong b, ref short c, ref short d, ref float e, ref float f);
    }
    
    /// <summary>
    /// A group of the control, as GroupClick carries it.
    /// </summary>
    public interface SSGroup
    {
    }
    
    /// <summary>
    /// A list item of the control, as the list-item events carry it.
    /// </summary>
    public interface SSListItem
    {
    }
    
    /// <summary>
    /// The data of an OLE drag operation.
    /// </summary>
    public interface SSDataObject
    {
    }
    
    /// <summary>
    /// A long value that an OLE event handler hands back to the control.
    /// </summary>
    public interface SSReturnLong
    {
    }
    
    /// <summary>
    /// A boolean value that an OLE event handler hands back to the control.
    /// </summary>
    public interface SSReturnBoolean
    {
    }
    
    /// <summary>
    /// A short value that an OLE event handler hands back to the control.
    /// </summary>
    public interface SSReturnShort
    {
    }
}
