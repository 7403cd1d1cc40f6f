/*
 * Tests for the client-side MVVM library: busy tracking and error hooks on a view model, typed
 * commands, the static notification channel, ContextManager loading, filtered deletes, batches and
 * saves, weak handlers, and calls back onto the UI thread. Every server call is started inside
 * Ui.Run, which runs it on the single UI thread and returns only once no operation is pending, so
 * the asserts that follow see finished results. Unreachable builds a context whose every operation
 * fails, which gives the error paths something to report.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel.DomainServices.Client;
using System.Threading;
using System.Threading.Tasks;
using MVVM_S.Samples.HelpDesk.Web.Models;
using MVVM_S.Samples.HelpDesk.Web.Services;
using SL.MVVMS.RIA;
using Xunit;

namespace HelpDesk.Tests
{
    /// <summary>The library's rules: busy tracking, commands, notifications, ContextManager, weak handlers.</summary>
    public class LibraryTests
    {
        /// <summary>
        /// Opens up the protected RegisterOperation and records every property change, the failed
        /// operation, and whether IsBusy was still true when the error hook ran.
        /// </summary>
        sealed class TrackingViewModel : ViewModel
        {
            internal readonly List<string> Changes = new List<string>();
            internal OperationBase Failed;
            internal bool BusyWhenFailed;

            /// <summary>
            /// Subscribes in the constructor so every change from the first registration on is
            /// counted; the busy test counts the "IsBusy" entries.
            /// </summary>
            internal TrackingViewModel() { PropertyChanged += (s, e) => Changes.Add(e.PropertyName); }

            internal void Track(OperationBase operation, string message) { RegisterOperation(operation, message); }

            /// <summary>
            /// Stores IsBusy at the moment of the error, so the test can check that errors are
            /// reported before the busy state clears.
            /// </summary>
            protected override void OnOperationError(OperationBase opWithErr)
            {
                Failed = opWithErr;
                BusyWhenFailed = IsBusy;
                opWithErr.MarkErrorAsHandled();
            }
        }

        /// <summary>
        /// Points at an address the tests expect nothing to answer on, so operations through this
        /// context finish with HasError set.
        /// </summary>
        static HelpdeskContext Unreachable() { return new HelpdeskContext(new Uri("http://127.0.0.1:9/none.svc")); }

        [Fact]
        public void ViewModelIsBusyUntilItsOperationsCompleteAndHearsTheirErrors()
        {
            var vm = new TrackingViewModel();
            var bad = Unreachable();
            var good = Ui.Run(() => new HelpdeskContext());
            Ui.Run(() =>
            {
                // Both operations are registered in one UI-thread action, so neither can complete
                // before the asserts below; BusyMessage keeps the first registered message,
                // "Loading offices".
                vm.Track(bad.Load(bad.GetOfficesQuery(), LoadBehavior.RefreshCurrent, null, null), "Loading offices");
                vm.Track(good.Load(good.GetCategoriesQuery(), LoadBehavior.RefreshCurrent, null, null), "Loading categories");
                Assert.True(vm.IsBusy);
                Assert.Equal("Loading offices", vm.BusyMessage);
            });
            // After Run both loads are done: busy is cleared, the message is empty, and IsBusy
            // changed exactly twice (true, then false), so registering a second operation while
            // already busy raises no extra change.
            Assert.False(vm.IsBusy);
            Assert.Equal(string.Empty, vm.BusyMessage);
            Assert.True(vm.BusyWhenFailed);
            Assert.True(vm.Failed.HasError);
            Assert.Equal(2, vm.Changes.Count(c => c == "IsBusy"));
        }

        [Fact]
        public void CommandsAskTheirConditionAndPassTheirParameter()
        {
            int ran = 0;
            // The condition n > 0 makes CanExecute(0) false and CanExecute(5) true; Execute(7)
            // hands 7 to the action.
            var command = new ViewModelCommand<int>(n => ran = n, n => n > 0);
            bool raised = false;
            command.CanExecuteChanged += (s, e) => raised = true;
            Assert.False(command.CanExecute(0));
            Assert.True(command.CanExecute(5));
            command.Execute(7);
            command.RaiseCanExecuteChanged();
            Assert.Equal(7, ran);
            Assert.True(raised);
            // A string is not converted to the command's int type; it throws InvalidCastException.
            Assert.Throws<InvalidCastException>(() => command.CanExecute("5"));
            // A command built without a condition accepts any parameter.
            Assert.True(new ViewModelCommand(() => { }).CanExecute("anything"));
        }

        [Fact]
        public void NotificationsReachCurrentListenersOnly()
        {
            var heard = new List<NotificationEventArg>();
            NotificationEventHandler<NotificationEventArg> listener = (s, e) => heard.Add(e);
            // Sent before any subscription, so this message never reaches heard.
            Notifications.SendNotification(this, "Nobody listens", null, null);
            Notifications.ReceiveNotification += listener;
            Notifications.SendNotification(this, "Hello", 42, null);
            // Notifications is static and shared across tests, so the listener is removed; "Gone"
            // is therefore not heard, leaving only "Hello" with value 42.
            Notifications.ReceiveNotification -= listener;
            Notifications.SendNotification(this, "Gone", null, null);
            Assert.Equal("Hello", heard.Single().Message);
            Assert.Equal(42, heard.Single().Value);
        }

        [Fact]
        public void ContextManagerDeletesByFilterAndReportsABatchOnceWithItsFailures()
        {
            var context = Ui.Run(() => new HelpdeskContext());
            var errors = new List<string>();
            var manager = new ContextManager(context, e => errors.Add(e.Message));
            Ui.Run(() => manager.LoadData(context.GetTicketsQuery()));
            Assert.Contains(context.Tickets, t => t.TicketID == 3);
            // Reloads only ticket 2 with a filter that selects ticket 1 for deletion: ticket 1
            // leaves the local set while ticket 3 from the first load stays, so the filter deletes
            // only what it matches.
            Ui.Run(() => manager.LoadData(context.GetTicketsQuery().Where(t => t.TicketID == 2), LoadBehavior.RefreshCurrent, null, true, d => ((Ticket)d.Item).TicketID == 1));
            Assert.DoesNotContain(context.Tickets, t => t.TicketID == 1);
            Assert.Contains(context.Tickets, t => t.TicketID == 3);

            int batches = 0;
            Ui.Run(() =>
            {
                // Two loads between StartBatch and EndBatch run the completion callback once, not
                // once per load.
                manager.StartBatch(() => batches++);
                manager.LoadData(context.GetOfficesQuery());
                manager.LoadData(context.GetUsersQuery());
                manager.EndBatch();
            });
            Assert.Equal(1, batches);
            Assert.Equal(4, context.Offices.Count);
            Assert.Empty(errors);

            // A batch whose load fails never calls its callback (batches stays 1) and reports one
            // combined message to the error handler.
            var bad = Unreachable();
            var failing = new ContextManager(bad, e => errors.Add(e.Message));
            Ui.Run(() =>
            {
                failing.StartBatch(() => batches++);
                failing.LoadData(bad.GetOfficesQuery());
                failing.EndBatch();
            });
            Assert.Equal(1, batches);
            Assert.StartsWith("The following failures occurred: ", errors.Single());
        }

        [Fact]
        public void ContextManagerSavesAndCallsBack()
        {
            var context = Ui.Run(() => new HelpdeskContext());
            // Any error the manager reports fails the test.
            var manager = new ContextManager(context, e => Assert.Fail(e.Message));
            Ui.Run(() => manager.LoadData(context.GetTicketsQuery().Where(t => t.TicketID == 2)));
            bool saved = false;
            Ui.Run(() =>
            {
                // The edit and the save happen in one UI-thread action; once Run returns the
                // callback has run and the ticket is back to Unmodified.
                context.Tickets.Single().EscalationLevel = 2;
                manager.SaveData(() => saved = true);
            });
            Assert.True(saved);
            Assert.Equal(EntityState.Unmodified, context.Tickets.Single().EntityState);
        }

        /// <summary>
        /// Supplies an instance handler and a static one, the two kinds of target the weak handler
        /// test covers.
        /// </summary>
        sealed class Listener
        {
            internal string Heard;
            internal void OnNotification(object sender, NotificationEventArg e) { Heard = e.Message; }
            internal static string HeardByStatic;
            internal static void OnStaticNotification(object sender, NotificationEventArg e) { HeardByStatic = e.Message; }
        }

        [Fact]
        public void WeakEventHandlerCallsItsTargetsMethodOrAStaticMethod()
        {
            var listener = new Listener();
            // The local listener keeps the target alive, so the weak handler still reaches it.
            var weak = new WeakEventHandler<NotificationEventArg>(listener.OnNotification);
            weak.Handler(this, new NotificationEventArg("Ping", null, null));
            Assert.Equal("Ping", listener.Heard);
            // A static method has no target object, yet the handler still invokes it.
            new WeakEventHandler<NotificationEventArg>(Listener.OnStaticNotification).Handler(this, new NotificationEventArg("Pong", null, null));
            Assert.Equal("Pong", Listener.HeardByStatic);
        }

        [Fact]
        public async Task CallOnUIFromAWorkerThreadRunsTheActionOnTheUIThread()
        {
            // Captures the UI thread by asking for the current thread from inside it.
            var uiThread = Ui.Run(() => Thread.CurrentThread);
            Thread ranOn = null;
            var ran = new ManualResetEventSlim();
            // Calls CallOnUI from a thread-pool thread; the 5 second wait makes a missed dispatch
            // fail the test instead of hanging it.
            await Task.Run(() => UIDispatcher.CallOnUI(() => { ranOn = Thread.CurrentThread; ran.Set(); }));
            Assert.True(ran.Wait(5000));
            Assert.Same(uiThread, ranOn);
        }
    }
}
