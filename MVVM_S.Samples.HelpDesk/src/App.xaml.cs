/*
 * Starts the app by showing MainPage as the root visual and then initializing UIDispatcher.
 * Outside a debugger, any unhandled exception is shown in an ErrorWindow instead of escaping.
 */
namespace MVVM_S.Samples.HelpDesk {
    using System.Diagnostics;
    using System.Windows;
    using System.Windows.Controls;
    using SL.MVVMS.RIA;

    public partial class App : Application {

        public App() {
            this.Startup += this.Application_Startup;
            this.UnhandledException += this.Application_UnhandledException;

            this.InitializeComponent();
        }

        private void Application_Startup(object sender, StartupEventArgs e) {
            this.RootVisual = new MainPage();
            UIDispatcher.Initialize();
        }

        private void Application_UnhandledException(object sender, ApplicationUnhandledExceptionEventArgs e) {
            // The exception is marked handled and shown only when no debugger is attached. Under a
            // debugger it stays unhandled.
            if (!Debugger.IsAttached) {
                e.Handled = true;
                var errorWindow = new ErrorWindow(e.ExceptionObject);
                errorWindow.Show();
            }
        }
    }
}
