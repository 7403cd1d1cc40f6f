// Stand-in for Silverlight's Dispatcher: the members the code calls, over WindowsBase's dispatcher of the UI thread.
extern alias WindowsBase;
using Wpf = WindowsBase::System.Windows.Threading;

namespace System.Windows.Threading
{
    public class Dispatcher
    {
        readonly Wpf.Dispatcher thread = Wpf.Dispatcher.CurrentDispatcher;

        internal Dispatcher() { }

        public bool CheckAccess() { return thread.CheckAccess(); }

        /// <summary>Queues the action on the UI thread, through the one overload of this family that Mono's WindowsBase implements.</summary>
        public void BeginInvoke(Action a) { thread.BeginInvoke(Wpf.DispatcherPriority.Normal, a); }
    }
}
