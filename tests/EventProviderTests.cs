/*
 * Checks the provider's behavior end to end against ListbarControl. Each test adds or removes
 * handlers through control.Events, has the control fire events, and compares the Recorder's log
 * and the native connection point's reference count with what is expected. NoConnectionPoint
 * serves the failure cases. AssertNothingConnected_ThenSubscribingWorksAgain is shared by the
 * unsubscribe and dispose tests, which must leave a released connection point that a later
 * subscription finds again.
 */
namespace Listbar.Tests
{
    using System;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    using Listbar.Stubs;
    using Xunit;
    
    
    /// <summary>
    /// Subscribing to, receiving, unsubscribing from and disposing the stand-in control's events,
    /// which come from the provider that the control creates from DSSListbarEvents_Event's
    /// ComEventInterfaceAttribute, as the runtime does.
    /// </summary>
    public class EventProviderTests
    {
        
        /// <summary>
        /// xUnit creates a new instance for each test, so each test gets its own control,
        /// connection point and recorder.
        /// </summary>
        private readonly ListbarControl control = new ListbarControl();
        
        private readonly Recorder recorder = new Recorder();
        
        [Fact]
        public void Subscribe_ConnectsOneSinkPerHandler_AndEventsWithoutHandlerAreDropped()
        {
            control.Events.Click += recorder.Click;
            control.Events.Click += recorder.Click;
            
            recorder.FireAll(control);
            
            // Both Click sinks log once each; the other 16 events have no handler, and the by-ref
            // line matches Nothing because no OLE handler changed anything.
            Assert.Equal(new[] { "Click", "Click", Recorder.Nothing[0] }, recorder.Log);
        }
        
        [Fact]
        public void Receive_EachEventReachesItsHandler_ArgumentsInOrder_ByRefValuesFlowBack()
        {
            recorder.Attach(control.Events);
            
            recorder.FireAll(control);
            
            Assert.Equal(Recorder.Everything, recorder.Log);
        }
        
        [Fact]
        public void Unsubscribe_EveryEventsLastRemovalReleasesTheConnectionPoint_AndItIsFoundAgain()
        {
            recorder.Attach(control.Events);
            recorder.Detach(control.Events);
            
            AssertNothingConnected_ThenSubscribingWorksAgain();
        }
        
        [Fact]
        public void Unsubscribe_EndsOneConnectionPerCall_AndIgnoresNullOrHandlersNeverAdded()
        {
            control.Events.Click += recorder.Click;
            control.Events.Click += recorder.Click;
            // None of these three removals matches an added Click handler: null, a Recorder whose
            // Click has another target, and a removal from DblClick.
            control.Events.Click -= null;
            control.Events.Click -= new Recorder().Click;
            control.Events.DblClick -= recorder.Click;
            control.Fire(sink => sink.Click());
            Assert.Equal(2, recorder.Log.Count);
            
            control.Events.Click -= recorder.Click;
            control.Fire(sink => sink.Click());
            Assert.Equal(3, recorder.Log.Count);
            // One Click handler is still connected, so the connection point holds a reference
            // beyond the control's own.
            Assert.NotEqual(1, control.ConnectionPointReferences);
        }
        
        [Fact]
        public void Dispose_EndsEveryConnectionAndReleasesTheConnectionPoint_ThenSubscribingWorksAgain()
        {
            recorder.Attach(control.Events);
            // The extra Click makes two Click sinks, so Dispose must end more than one connection
            // for an event.
            control.Events.Click += recorder.Click;
            
            ((IDisposable)control.Events).Dispose();
            ((IDisposable)control.Events).Dispose();
            AssertNothingConnected_ThenSubscribingWorksAgain();
        }
        
        [Fact]
        public void Subscribe_ToAControlWithoutTheConnectionPoint_ThrowsAndAttachesNothing()
        {
            NoConnectionPoint source = new NoConnectionPoint();
            DSSListbarEvents_Event events = ListbarControl.EventsOf(source);
            
            // Each add looks the connection point up and fails, so Lookups counts 2; the removal
            // and Dispose afterwards do no lookup.
            Assert.Throws<COMException>(() => events.Click += recorder.Click);
            Assert.Throws<COMException>(() => events.MouseUp += (a, b, c, d) => { });
            events.Click -= recorder.Click;
            ((IDisposable)events).Dispose();
            
            Assert.Equal(2, source.Lookups);
        }
        
        [Fact]
        public void CreatingTheProvider_OnASourceThatIsNoConnectionPointContainer_ThrowsInvalidCast()
        {
            // Activator.CreateInstance wraps an exception thrown by the constructor in
            // TargetInvocationException, so the cast failure is checked as its inner exception.
            TargetInvocationException error = Assert.Throws<TargetInvocationException>(() => ListbarControl.EventsOf(new object()));
            
            Assert.IsType<InvalidCastException>(error.InnerException);
        }
        
        /// <summary>
        /// No event reaches a handler, the connection point is released, and a new subscription
        /// finds it again and receives every event.
        /// </summary>
        private void AssertNothingConnected_ThenSubscribingWorksAgain()
        {
            recorder.FireAll(control);
            Assert.Equal(Recorder.Nothing, recorder.Log);
            // A count of 1 means only the control's own reference remains.
            Assert.Equal(1, control.ConnectionPointReferences);
            
            // Clearing the log lets the second comparison see only what the new subscription
            // received.
            recorder.Log.Clear();
            recorder.Attach(control.Events);
            recorder.FireAll(control);
            Assert.Equal(Recorder.Everything, recorder.Log);
        }
        
        private sealed class NoConnectionPoint : IConnectionPointContainer
        {
            
            /// <summary>
            /// Counts FindConnectionPoint calls, each of which throws CONNECT_E_NOCONNECTION.
            /// </summary>
            public int Lookups;
            
            public void FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP)
            {
                Lookups++;
                throw new COMException("no connection point", ListbarControl.CONNECT_E_NOCONNECTION);
            }
            
            public void EnumConnectionPoints(out IEnumConnectionPoints ppEnum)
            {
                throw new NotImplementedException();
            }
        }
    }
}
