// Stand-in for Silverlight: Application, Deployment, MessageBox and the application-level types the client calls.
using System.Collections;
using System.Collections.Generic;
using System.Windows.Threading;

namespace System.Windows
{
    public delegate void StartupEventHandler(object sender, StartupEventArgs e);

    public class StartupEventArgs : EventArgs { }

    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
        public ApplicationUnhandledExceptionEventArgs(Exception ex, bool handled)
        {
            ExceptionObject = ex;
            Handled = handled;
        }

        public Exception ExceptionObject { get; set; }
        public bool Handled { get; set; }
    }

    public class ApplicationServiceContext { }

    public interface IApplicationService
    {
        void StartService(ApplicationServiceContext context);
        void StopService();
    }

    public class Application
    {
        public Application()
        {
            Current = this;
            Resources = new ResourceDictionary();
            ApplicationLifetimeObjects = new List<object>();
        }

        public static Application Current { get; private set; }
        public ResourceDictionary Resources { get; set; }
        public IList ApplicationLifetimeObjects { get; }
        public UIElement RootVisual { get; set; }

        public event StartupEventHandler Startup;
        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        public static void LoadComponent(object component, Uri resourceLocator)
        {
            Markup.XamlLoader.Load(component, resourceLocator);
        }

        /// <summary>What the plug-in does when it starts the application: services first, then Startup.</summary>
        public void Start()
        {
            foreach (IApplicationService service in ApplicationLifetimeObjects)
                service.StartService(new ApplicationServiceContext());
            Startup?.Invoke(this, new StartupEventArgs());
        }

        /// <summary>Hands an exception that no handler took to UnhandledException; false when nobody handled it.</summary>
        public bool ReportUnhandled(Exception ex)
        {
            var args = new ApplicationUnhandledExceptionEventArgs(ex, false);
            UnhandledException?.Invoke(this, args);
            return args.Handled;
        }
    }

    public class ResourceDictionary : Dictionary<object, object> { }

    public class Deployment
    {
        static Deployment current;

        Deployment() { Dispatcher = new Dispatcher(); }

        public static Deployment Current { get { return current ?? (current = new Deployment()); } }
        public Dispatcher Dispatcher { get; }
    }

    public enum MessageBoxButton { OK, OKCancel }

    public enum MessageBoxResult { None, OK, Cancel }

    public static class MessageBox
    {
        public static MessageBoxResult Show(string messageText) { return Show(messageText, "", MessageBoxButton.OK); }

        public static MessageBoxResult Show(string messageText, string caption, MessageBoxButton button)
        {
            Console.WriteLine("[MessageBox] " + (string.IsNullOrEmpty(caption) ? "" : caption + ": ") + messageText);
            // Writes the text to the console and returns OK at once, whatever the buttons;
            // Silverlight shows a modal box, and with OKCancel it can return Cancel.
            return MessageBoxResult.OK;
        }
    }

    public static class VisualStateManager
    {
        public static bool GoToState(Controls.Control control, string stateName, bool useTransitions)
        {
            // Only records the name and always returns true; Silverlight returns false when the
            // control's template has no such state.
            control.VisualState = stateName;
            return true;
        }
    }
}

namespace System.ComponentModel
{
    public static class DesignerProperties
    {
        /// <summary>True inside a designer; the host leaves it false.</summary>
        public static bool IsInDesignTool { get; set; }
    }
}

namespace System.Windows.Browser { static class Namespace { } }
namespace System.Windows.Ink { static class Namespace { } }
namespace System.Windows.Media.Animation { static class Namespace { } }
