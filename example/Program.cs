/*
 * Runs the control's event round trip on the console. Main subscribes handlers through the
 * control's Events, then calls Fire three times: once with every handler, once after the Click
 * handler is removed, and once after Dispose. Fire has the control call its sinks for five events
 * and prints the by-ref values that came back.
 */
namespace Listbar.Example
{
    using System;
    using Listbar.Stubs;
    
    
    /// <summary>
    /// Subscribes to the stand-in control's events, has it fire them, then unsubscribes and
    /// disposes. Arguments: the mouse event's x and y (default 10 20).
    /// </summary>
    public static class Program
    {
        
        public static void Main(string[] args)
        {
            // Arguments are optional; a non-numeric one makes int.Parse throw FormatException
            // before anything is subscribed.
            int x = args.Length > 0 ? int.Parse(args[0]) : 10;
            int y = args.Length > 1 ? int.Parse(args[1]) : 20;
            ListbarControl control = new ListbarControl();
            DSSListbarEvents_Event events = control.Events;
            
            // Kept in a variable because removal needs a delegate equal to the one added; writing
            // the lambda again would give a different method that matches nothing.
            DSSListbarEvents_ClickEventHandler click = () => Console.WriteLine("Click");
            events.Click += click;
            events.GroupClick += (a, b) => Console.WriteLine("GroupClick: {0}, {1}", a, b);
            events.ListItemClick += item => Console.WriteLine("ListItemClick: {0}", item);
            events.MouseMove += (button, shift, mx, my) => Console.WriteLine("MouseMove: button {0}, shift {1}, at {2},{3}", button, shift, mx, my);
            // The parameters are written with ref to match the delegate, so what the body assigns
            // replaces Fire's locals. With the default 10 20, Fire then prints effect copy, button
            // 2, x 20.
            events.OLEDragOver += (ref SSDataObject data, ref SSReturnLong effect, ref short button, ref short shift, ref float ox, ref float oy, ref SSReturnShort state) =>
            {
                Console.WriteLine("OLEDragOver: {0}, {1}, button {2}, shift {3}, at {4},{5}, {6}", data, effect, button, shift, ox, oy, state);
                effect = new ListbarObject("copy");
                button = 2;
                ox = ox * 2;
            };
            
            Fire(control, x, y);
            events.Click -= click;
            Console.WriteLine("-- Click handler removed");
            Fire(control, x, y);
            ((IDisposable)events).Dispose();
            Console.WriteLine("-- disposed");
            Fire(control, x, y);
            Console.WriteLine("-- nothing more arrived");
        }
        
        private static void Fire(ListbarControl control, int x, int y)
        {
            SSDataObject data = new ListbarObject("data");
            SSReturnLong effect = new ListbarObject("none");
            SSReturnShort state = new ListbarObject("over");
            short button = 1;
            short shift = 0;
            // Each call makes new locals, so every Fire starts from x again and the doubling never
            // compounds.
            float ox = x;
            float oy = y;
            control.Fire(sink => sink.Click());
            control.Fire(sink => sink.GroupClick(new ListbarObject("Mail"), new ListbarObject("Calendar")));
            control.Fire(sink => sink.ListItemClick(new ListbarObject("Inbox")));
            control.Fire(sink => sink.MouseMove(1, 0, x, y));
            control.Fire(sink => sink.OLEDragOver(ref data, ref effect, ref button, ref shift, ref ox, ref oy, ref state));
            Console.WriteLine("  back by ref: effect {0}, button {1}, x {2}", effect, button, ox);
        }
    }
}
