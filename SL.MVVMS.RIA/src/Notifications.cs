/*
 * Broadcasts notifications through one static event: listeners subscribe to ReceiveNotification,
 * and SendNotification raises it with a NotificationEventArg built from its arguments. Subscribing
 * and unsubscribing use no lock, and a send with no listeners does nothing.
 */
using System;

namespace SL.MVVMS.RIA {
    /// <summary>
    /// Provides static methods to send and receive notifications.
    /// </summary>
    public static class Notifications {

        private static NotificationEventHandler<NotificationEventArg> _notificationEvent;
        /// <summary>
        /// Notifies listeners that a notification is pending.
        /// </summary>
        public static event NotificationEventHandler<NotificationEventArg> ReceiveNotification {
            add {
                NotificationEventHandler<NotificationEventArg> eventHandler;
                NotificationEventHandler<NotificationEventArg> current = _notificationEvent;
                // Retries until no other thread changed the handler between the read and the swap;
                // CompareExchange returns the value it found, so a mismatch means the combined
                // list was built from a stale one.
                do {
                    eventHandler = current;
                    NotificationEventHandler<NotificationEventArg> combined = (NotificationEventHandler<NotificationEventArg>)Delegate.Combine(eventHandler, value);
                    current = System.Threading.Interlocked.CompareExchange(ref _notificationEvent, combined, eventHandler);
                } while (current != eventHandler);
            }
            remove {
                NotificationEventHandler<NotificationEventArg> eventHandler;
                NotificationEventHandler<NotificationEventArg> current = _notificationEvent;
                // Same retry loop as add; Delegate.Remove returns null once the last handler is
                // gone, which leaves the event empty.
                do {
                    eventHandler = current;
                    NotificationEventHandler<NotificationEventArg> remaining = (NotificationEventHandler<NotificationEventArg>)Delegate.Remove(eventHandler, value);
                    current = System.Threading.Interlocked.CompareExchange(ref _notificationEvent, remaining, eventHandler);
                } while (current != eventHandler);
            }
        }

        /// <summary>
        /// Sends an arbitrary notification containing a string <paramref name="Message"/>
        /// and an object <paramref name="Value"/>.
        /// </summary>
        public static void SendNotification(object sender, string Message, object Value, Action Callback) {
            // Reading the field once means an unsubscribe between the null check and the call
            // cannot leave it null.
            var notificationEvent = _notificationEvent;
            if(notificationEvent != null)
                notificationEvent(sender, new NotificationEventArg(Message, Value, Callback));

        }
    }
}
