namespace SL.MVVMS.RIA
{
    #region Using Directives

    using System;

    #endregion

    /// <summary>
    /// Defines an event handler delegate.
    /// </summary>
    /// <typeparam name="TEventArgs">
    /// the event arguments type
    /// </typeparam>
    /// <param name="sender">
    /// the sender object
    /// </param>
    /// <param name="e">
    /// the event arguments
    /// </param>
    public delegate void EventHandler<TEventArgs>(object sender, TEventArgs e);
}
