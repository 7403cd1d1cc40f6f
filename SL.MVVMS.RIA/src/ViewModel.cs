using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.ServiceModel.DomainServices.Client;

namespace SL.MVVMS.RIA
{
    /// <summary>
    /// Silverlight presentation layer support class for View Models.
    /// 
    /// This is intended to provide plumbing and reusable operations
    /// </summary>
    public class ViewModel : INotifyPropertyChanged
    {

        /// <summary>
        /// Event fired when a property's value changes.  Usefull for
        /// implementation of INotifyPropertyChanged.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raise a PropertyChanged event.
        /// </summary>
        /// <param name="propertyName">
        /// Name of the property that changed its value.
        /// </param>
        protected void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }


        #region UI Thread Marshaling

        /// <summary>
        /// Fowards to right resource for UI thread marshaling.
        /// </summary>
        /// <param name="action"></param>
        protected void CallOnUI(Action action)
        {
            UIDispatcher.CallOnUI(action);
        }

        #endregion


        /// <summary>
        /// Dictionary of busy operations associated with a corresponding
        /// message to be bound to the UI.
        /// </summary>
        Dictionary<OperationBase, string> busyOperations;

        /// <summary>
        /// Identifies that this UI element is busy and should not be used.
        /// </summary>
        public bool IsBusy
        {
            get
            {
                // Busy means at least one registered operation has not completed yet. A dictionary
                // that was never created counts as idle.
                if (busyOperations == null || busyOperations.Count == 0)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }

        /// <summary>
        /// Gets the busy message to display in as an overlay on the UI.
        /// </summary>
        public string BusyMessage
        {
            get
            {
                lock (operationsLock)
                {
                    if (busyOperations == null || busyOperations.Count == 0)
                    {
                        return string.Empty;
                    }
                    else
                    {
                        // Only one message is shown even when several operations are pending.
                        // Which one follows Dictionary enumeration order, and Dictionary does not
                        // promise that this matches registration order.
                        return busyOperations.First().Value;
                    }
                }
            }
        }

        /// <summary>
        /// Registeres a RIA Services operation and associates it with
        /// a user friendly message to use for visual feedback.
        /// </summary>
        /// <param name="operation">Operation to register.</param>
        /// <param name="Message">User friendly message to bind.</param>
        protected void RegisterOperation(OperationBase operation, string Message)
        {
            //
            // Create the dictonary if its the first registered operation.
            //
            if (busyOperations == null)
            {
                busyOperations = new Dictionary<OperationBase, string>();
            }

            //
            // Register the operatoin, message pair and link to the completed
            // event.
            //
            busyOperations.Add(operation, Message);
            // The Add call above throws for a null operation or one already registered. That
            // happens before this subscription, so the handler is attached at most once per
            // tracked operation.
            operation.Completed += operation_Completed;

            //
            // Raise property changed event if first operation registered.
            //
            if (busyOperations.Count == 1)
            {
                // IsBusy changes only on the transition from zero to one. Registering two
                // operations raises IsBusy once and BusyMessage twice.
                RaisePropertyChanged("IsBusy");
            }

            // Raise busy message changed event.
            RaisePropertyChanged("BusyMessage");
        }

        /// <summary>
        /// Triggered when an operation completes.
        /// </summary>
        /// <param name="sender">Operation that completed</param>
        /// <param name="e"></param>
        void operation_Completed(object sender, EventArgs e)
        {
            // Handling runs through UIDispatcher, so the error hook, the dictionary update and the
            // notifications all happen on the UI thread that bound screens observe.
            CallOnUI(() =>
            {
                //
                // Get the operation that completed.
                //
                OperationBase operation = (OperationBase)sender;

                //
                // If there's an error, pass it off to the view model to deal
                // with.
                //
                if (operation.HasError)
                {
                    // This is called before removal, so an override still sees IsBusy as true and
                    // this operation's message as pending.
                    OnOperationError(operation);
                }

                // Detaching drops the operation's reference back to this view model once it has
                // finished.
                operation.Completed -= operation_Completed;

                // IsBusy turns false only after the last pending operation is removed here.
                busyOperations.Remove(operation);

                //
                // If there are no operations left, then...
                //
                if (busyOperations.Count == 0)
                {
                    //
                    // Raise property changed event doing so.
                    //
                    RaisePropertyChanged("IsBusy");
                }

                //
                // Raise busy message changed event regardless.
                //
                RaisePropertyChanged("BusyMessage");
            });
        }

        /// <summary>
        /// Override in the ViewModel that registers operations to
        /// handle errors reported.
        /// </summary>
        /// <param name="opWithErr">
        /// Operation that failed.
        /// </param>
        protected virtual void OnOperationError(OperationBase opWithErr)
        {
        }

        /// <summary>
        /// Lock object for reading the busy operations.
        /// </summary>
        private object operationsLock = new object();
    }
}
