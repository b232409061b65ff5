/*
 * Gives a test one handler per event, all writing to Log, plus FireAll, which fires all 17 events
 * in a fixed order and then logs the by-ref values that came back. FireAll passes the same
 * variables by ref to every OLE event, so each by-ref handler sees what the previous one wrote,
 * and Everything is the result of that chain. Attach and Detach add and remove the same method
 * groups, so Detach's delegates are equal to Attach's and remove them.
 */
namespace Listbar.Tests
{
    using System.Collections.Generic;
    using Listbar.Stubs;
    
    
    /// <summary>
    /// One handler for each of the control's 17 events, writing what it got to Log. The by-ref
    /// handlers then change every argument: an object gains a prime, a number changes its sign.
    /// </summary>
    public sealed class Recorder
    {
        
        /// <summary>
        /// Filled by the handlers and by FireAll's last line, in firing order; tests clear it
        /// themselves.
        /// </summary>
        public readonly List<string> Log = new List<string>();
        
        /// <summary>
        /// What FireAll logs when every event reaches a Recorder's handler once.
        /// </summary>
        public static readonly string[] Everything = new string[] {
            "Click", "GroupClick first second", "ListItemClick item1", "ListItemEnter item2", "ListItemExit item3",
            "MouseDown 1 2 3 4", "MouseEnter 5 6 7 8", "MouseExit 9 10 11 12", "MouseMove 13 14 15 16", "MouseUp 17 18 19 20",
            "DblClick", "OLEStartDrag data long", "OLEGiveFeedback long' boolean", "OLESetData data' short",
            "OLECompleteDrag long''", "OLEDragOver data'' long''' 1 2 21 22 short'",
            "OLEDragDrop data''' long'''' -1 -2 -21 -22", "back data'''' long''''' boolean' short'' 1 2 21 22" };
        
        /// <summary>
        /// What FireAll logs when no event reaches a handler.
        /// </summary>
        public static readonly string[] Nothing = new string[] { "back data long boolean short 1 2 21 22" };
        
        /// <summary>
        /// Has the control fire each of its events once, then logs the by-ref values that came back.
        /// </summary>
        public void FireAll(ListbarControl control)
        {
            // The lambdas below capture these locals, so each ref argument refers to the captured
            // variable, and what one event's handler writes is what the next event gets.
            SSDataObject data = new ListbarObject("data");
            SSReturnLong returnLong = new ListbarObject("long");
            SSReturnBoolean returnBoolean = new ListbarObject("boolean");
            SSReturnShort returnShort = new ListbarObject("short");
            short button = 1, shift = 2;
            // Starting values 1, 2, 21, 22: OLEDragOver negates them to -1 -2 -21 -22 and
            // OLEDragDrop negates them back, so the final line shows 1 2 21 22 whether or not the
            // handlers ran.
            float x = 21f, y = 22f;
            control.Fire(sink => sink.Click());
            control.Fire(sink => sink.GroupClick(new ListbarObject("first"), new ListbarObject("second")));
            control.Fire(sink => sink.ListItemClick(new ListbarObject("item1")));
            control.Fire(sink => sink.ListItemEnter(new ListbarObject("item2")));
            control.Fire(sink => sink.ListItemExit(new ListbarObject("item3")));
            control.Fire(sink => sink.MouseDown(1, 2, 3, 4));
            control.Fire(sink => sink.MouseEnter(5, 6, 7, 8));
            control.Fire(sink => sink.MouseExit(9, 10, 11, 12));
            control.Fire(sink => sink.MouseMove(13, 14, 15, 16));
            control.Fire(sink => sink.MouseUp(17, 18, 19, 20));
            control.Fire(sink => sink.DblClick());
            // returnLong gains a prime at each of the five OLE events that take it: it is logged
            // as long, long', long'', long''' and long'''' and comes back as long'''''.
            control.Fire(sink => sink.OLEStartDrag(ref data, ref returnLong));
            control.Fire(sink => sink.OLEGiveFeedback(ref returnLong, ref returnBoolean));
            control.Fire(sink => sink.OLESetData(ref data, ref returnShort));
            control.Fire(sink => sink.OLECompleteDrag(ref returnLong));
            control.Fire(sink => sink.OLEDragOver(ref data, ref returnLong, ref button, ref shift, ref x, ref y, ref returnShort));
            control.Fire(sink => sink.OLEDragDrop(ref data, ref returnLong, ref button, ref shift, ref x, ref y));
            // With no handler attached nothing changes, and this line equals Nothing[0].
            Log.Add(string.Join(" ", "back", data, returnLong, returnBoolean, returnShort, button, shift, x, y));
        }
        
        public void Attach(DSSListbarEvents_Event events)
        {
            // Attach followed by Detach is how the unsubscribe test drops every event's last
            // handler.
            events.Click += Click;
            events.GroupClick += GroupClick;
            events.ListItemClick += ListItemClick;
            events.ListItemEnter += ListItemEnter;
            events.ListItemExit += ListItemExit;
            events.MouseDown += MouseDown;
            events.MouseEnter += MouseEnter;
            events.MouseExit += MouseExit;
            events.MouseMove += MouseMove;
            events.MouseUp += MouseUp;
            events.DblClick += DblClick;
            events.OLEStartDrag += OLEStartDrag;
            events.OLEGiveFeedback += OLEGiveFeedback;
            events.OLESetData += OLESetData;
            events.OLECompleteDrag += OLECompleteDrag;
            events.OLEDragOver += OLEDragOver;
            events.OLEDragDrop += OLEDragDrop;
        }
        
        public void Detach(DSSListbarEvents_Event events)
        {
            // Method-group conversions with the same target and method compare equal, so each -=
            // finds the delegate Attach added.
            events.Click -= Click;
            events.GroupClick -= GroupClick;
            events.ListItemClick -= ListItemClick;
            events.ListItemEnter -= ListItemEnter;
            events.ListItemExit -= ListItemExit;
            events.MouseDown -= MouseDown;
            events.MouseEnter -= MouseEnter;
            events.MouseExit -= MouseExit;
            events.MouseMove -= MouseMove;
            events.MouseUp -= MouseUp;
            events.DblClick -= DblClick;
            events.OLEStartDrag -= OLEStartDrag;
            events.OLEGiveFeedback -= OLEGiveFeedback;
            events.OLESetData -= OLESetData;
            events.OLECompleteDrag -= OLECompleteDrag;
            events.OLEDragOver -= OLEDragOver;
            events.OLEDragDrop -= OLEDragDrop;
        }
        
        /// <summary>
        /// Public, unlike the other handlers, so tests can add it alone to Click.
        /// </summary>
        public void Click() { Log.Add("Click"); }
        
        /// <summary>
        /// Objects log by ToString, which for ListbarObject is its name.
        /// </summary>
        private void GroupClick(SSGroup a, SSGroup b) { Log.Add("GroupClick " + a + " " + b); }
        
        private void ListItemClick(SSListItem a) { Log.Add("ListItemClick " + a); }
        
        private void ListItemEnter(SSListItem a) { Log.Add("ListItemEnter " + a); }
        
        private void ListItemExit(SSListItem a) { Log.Add("ListItemExit " + a); }
        
        /// <summary>
        /// string.Join formats the shorts and ints with spaces between them, as in MouseDown 1 2 3
        /// 4.
        /// </summary>
        private void MouseDown(short a, short b, int c, int d) { Log.Add(string.Join(" ", "MouseDown", a, b, c, d)); }
        
        private void MouseEnter(short a, short b, int c, int d) { Log.Add(string.Join(" ", "MouseEnter", a, b, c, d)); }
        
        private void MouseExit(short a, short b, int c, int d) { Log.Add(string.Join(" ", "MouseExit", a, b, c, d)); }
        
        private void MouseMove(short a, short b, int c, int d) { Log.Add(string.Join(" ", "MouseMove", a, b, c, d)); }
        
        private void MouseUp(short a, short b, int c, int d) { Log.Add(string.Join(" ", "MouseUp", a, b, c, d)); }
        
        private void DblClick() { Log.Add("DblClick"); }
        
        private void OLEStartDrag(ref SSDataObject a, ref SSReturnLong b)
        {
            Log.Add(string.Join(" ", "OLEStartDrag", a, b));
            // Logs before priming, so the log shows what arrived while the primed values go back
            // to FireAll.
            a = Primed(a);
            b = Primed(b);
        }
        
        private void OLEGiveFeedback(ref SSReturnLong a, ref SSReturnBoolean b)
        {
            Log.Add(string.Join(" ", "OLEGiveFeedback", a, b));
            a = Primed(a);
            b = Primed(b);
        }
        
        private void OLESetData(ref SSDataObject a, ref SSReturnShort b)
        {
            Log.Add(string.Join(" ", "OLESetData", a, b));
            a = Primed(a);
            b = Primed(b);
        }
        
        private void OLECompleteDrag(ref SSReturnLong a)
        {
            Log.Add("OLECompleteDrag " + a);
            a = Primed(a);
        }
        
        private void OLEDragOver(ref SSDataObject a, ref SSReturnLong b, ref short c, ref short d, ref float e, ref float f, ref SSReturnShort g)
        {
            // g is logged last because it is the seventh parameter. FireAll passes returnShort
            // there, which OLESetData already primed, so it logs short'.
            Log.Add(string.Join(" ", "OLEDragOver", a, b, c, d, e, f, g));
            a = Primed(a);
            b = Primed(b);
            // The cast is needed because negating a short yields an int.
            c = (short)-c;
            d = (short)-d;
            e = -e;
            f = -f;
            g = Primed(g);
        }
        
        private void OLEDragDrop(ref SSDataObject a, ref SSReturnLong b, ref short c, ref short d, ref float e, ref float f)
        {
            Log.Add(string.Join(" ", "OLEDragDrop", a, b, c, d, e, f));
            a = Primed(a);
            b = Primed(b);
            c = (short)-c;
            d = (short)-d;
            e = -e;
            f = -f;
        }
        
        /// <summary>
        /// Builds from the value's ToString, so priming data' gives data''. Returning ListbarObject
        /// lets the result be assigned to any of the parameter interfaces.
        /// </summary>
        private static ListbarObject Primed(object value)
        {
            return new ListbarObject(value + "'");
        }
    }
}
