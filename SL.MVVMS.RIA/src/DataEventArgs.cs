/*
 * Carries a message, an arbitrary value and a callback between ViewModels in NotificationEventArg,
 * while DeleteEventArgs wraps a single deleted item.
 */
using System;

namespace SL.MVVMS.RIA {

    /// <summary>
    /// Container for data I'm passing to other ViewModels.
    /// </summary>
    public class NotificationEventArg : EventArgs {
        public NotificationEventArg(string Message, object Value, Action Callback) {
            this.Message = Message;
            this.Value = Value;
            this.Callback = Callback;
        }

        public string Message { get; set; }
        public object Value { get; set; }
        public Action Callback { get; set; }
    }

    [Obsolete("Please Use View Filtering Instead of Filtering Items on Delete")]
    public struct DeleteEventArgs {
        /// <summary>
        /// Chaining to this() first assigns every field, which a struct constructor needs before it
        /// may set an auto-property.
        /// </summary>
        public DeleteEventArgs(object item) : this() {
            this.Item = item;
        }

        public object Item { get; private set; }
    }
}
