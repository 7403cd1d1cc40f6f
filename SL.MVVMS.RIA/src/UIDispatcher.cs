using System;
using System.Windows;
using System.Windows.Threading;

namespace SL.MVVMS.RIA {
    /// <summary>
    /// A helper to work with the UIThread.
    /// </summary>
    public static class UIDispatcher {

        private static Dispatcher UIThread;

        /// <summary>
        /// Initializes the Dispatcher.
        /// </summary>
        public static void Initialize() {
            // Only the first call captures the dispatcher; later calls keep the one already
            // stored.
            if (UIThread == null)
                UIThread = Deployment.Current.Dispatcher;
        }

        /// <summary>
        /// Dispatches the action to the UI thread
        /// </summary>
        /// <param name="action">method to be run on the UI thread</param>
        /// <remarks>Does nothing if no UI thread is defined</remarks>
        public static void CallOnUI(Action action) {
            // Until Initialize has run, every action is silently discarded.
            if (UIThread == null) {
                return;
            }

            // On the UI thread the action runs before this returns; from any other thread it is
            // queued and runs later.
            if (UIThread.CheckAccess())
                action.Invoke();
            else
                UIThread.BeginInvoke(action);
        }
    }
}
