/*
 * Declares a generic event-handler delegate taking a sender and a typed argument.
 */
namespace SL.MVVMS.RIA {
    public delegate void NotificationEventHandler<TEventArgs>(object sender, TEventArgs e);
}
