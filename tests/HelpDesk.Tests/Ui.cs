extern alias WindowsBase;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.ServiceModel.DomainServices.Client;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using WindowsBase::System.Windows.Threading;
using MVVM_S.Samples.HelpDesk;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace HelpDesk.Tests
{
    /// <summary>
    /// Runs the client app on one UI thread, as the plug-in does, against the web host started for the tests.
    /// </summary>
    public static class Ui
    {
        /// <summary>
        /// Dispatcher of the single UI thread, assigned once in the static constructor before any
        /// Run call uses it.
        /// </summary>
        static Dispatcher dispatcher;

        public static App App { get; private set; }

        /// <summary>
        /// Order matters: the server first, then the UI thread, and the wait on ready so that
        /// dispatcher is set before Run queues the app's creation onto it.
        /// </summary>
        static Ui()
        {
            StartServer();
            var ready = new ManualResetEventSlim();
            Dispatcher ui = null;
            new Thread(() =>
            {
                ui = Dispatcher.CurrentDispatcher;
                GC.KeepAlive(Deployment.Current); // made on this thread, so the app's dispatcher is this one
                ready.Set();
                // Restarts the dispatcher loop after each exception is passed to ReportUnhandled,
                // so one failing handler does not stop the UI thread; ThreadAbortException is not
                // caught.
                while (true)
                    try { Dispatcher.Run(); }
                    catch (Exception ex) when (!(ex is ThreadAbortException)) { Application.Current.ReportUnhandled(ex); }
            }) { IsBackground = true }.Start();
            ready.Wait();
            dispatcher = ui;
            App = Run(() =>
            {
                var app = new App();
                app.Start();
                return app;
            });
        }

        /// <summary>
        /// A successful connect means a server is already listening, and it is reused; otherwise
        /// the host is started and its first output line is awaited before returning, with the
        /// process killed on unload or exit.
        /// </summary>
        static void StartServer()
        {
            using (var probe = new TcpClient())
                try { probe.Connect("127.0.0.1", 8085); return; } catch (SocketException) { }
            var server = Process.Start(new ProcessStartInfo("mono", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "WebHost.exe")) { UseShellExecute = false, RedirectStandardOutput = true });
            server.StandardOutput.ReadLine();
            AppDomain.CurrentDomain.DomainUnload += (s, e) => server.Kill();
            AppDomain.CurrentDomain.ProcessExit += (s, e) => server.Kill();
        }

        /// <summary>Runs an action on the UI thread, then waits until it has no work or server call left.</summary>
        public static T Run<T>(Func<T> action)
        {
            T result = default(T);
            Exception error = null;
            var done = new ManualResetEventSlim();
            dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() =>
            {
                try { result = action(); } catch (Exception ex) { error = ex; }
                done.Set();
            }));
            // Waits for the action itself; an exception is rethrown with the same message and the
            // original as inner exception.
            done.Wait();
            if (error != null)
                throw new Exception(error.Message, error);
            // Background priority runs after work queued at Normal, so each probe reads Pending
            // once that work has drained; it polls every 10 ms until no server operation remains.
            int pending;
            do
            {
                var idle = new ManualResetEventSlim();
                pending = 0;
                dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() =>
                {
                    pending = OperationBase.Pending;
                    idle.Set();
                }));
                idle.Wait();
                if (pending > 0)
                    Thread.Sleep(10);
            } while (pending > 0);
            return result;
        }

        /// <summary>
        /// Wraps the action as a function returning 0 so it shares the same waiting logic.
        /// </summary>
        public static void Run(Action action) { Run(() => { action(); return 0; }); }

        public static MainPage Main { get { return (MainPage)App.RootVisual; } }

        /// <summary>
        /// Looks up the frame named "ContentFrame" in the main page on each access.
        /// </summary>
        public static Frame Frame { get { return (Frame)Main.FindName("ContentFrame"); } }

        /// <summary>Navigates the main frame and returns the page it shows.</summary>
        public static Page Go(string uri)
        {
            // Navigating inside Run means the page's loads have finished before its content is
            // read.
            Run(() => Frame.Navigate(new Uri(uri, UriKind.Relative)));
            return (Page)Frame.Content;
        }

        /// <summary>
        /// The most recently opened child window, or null when none is open.
        /// </summary>
        public static ChildWindow TopWindow { get { return ChildWindow.Open.LastOrDefault(); } }

        /// <summary>
        /// Takes a snapshot with ToList before closing each open window.
        /// </summary>
        public static void CloseWindows() { Run(() => ChildWindow.Open.ToList().ForEach(w => w.Close())); }
    }
}
