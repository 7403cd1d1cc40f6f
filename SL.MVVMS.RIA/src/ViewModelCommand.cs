using System;
using System.Windows.Input;

namespace SL.MVVMS.RIA
{
    /// <summary>
    /// Generic Silverlight command class for ViewModel binding.  A simpler
    /// version for non-generic usage is also supplied.
    /// </summary>
    /// <typeparam name="T">Input parameter type for the command.</typeparam>
    public class ViewModelCommand<T> : ICommand
    {
        /// <summary>
        /// Both delegates are fixed at construction. CanExecute changes only with the state they
        /// read, so callers must call RaiseCanExecuteChanged to make bound controls ask again.
        /// </summary>
        private readonly Action<T> execute;
        private readonly Func<T, bool> canExecute;

        /// <summary>
        /// Construct a new command.
        /// </summary>
        /// <param name="execute">Function to execute.</param>
        /// <param name="canExecute">
        /// Method to validate conditions to run the Execute method.
        /// </param>
        public ViewModelCommand(Action<T> execute, Func<T, bool> canExecute)
        {
            this.execute = execute;
            this.canExecute = canExecute;
        }

        /// <summary>
        /// Construct a non-restrictive command.  The execute task will always
        /// run.
        /// </summary>
        /// <param name="execute">Function to execute.</param>
        public ViewModelCommand(Action<T> execute)
        {
            this.execute = execute;
            // The check always returns true, so bound controls stay enabled for any parameter.
            this.canExecute = parameter => { return true; };
        }

        /// <summary>
        /// Answers the question: Is it okay to run the Execute method?
        /// </summary>
        /// <param name="parameter">Parameter to pass to Execute method.</param>
        /// <returns>True, if it's okay to run Execute.</returns>
        public bool CanExecute(object parameter)
        {
            // The object parameter is cast to T here. A parameter of another type throws
            // InvalidCastException, and null throws when T is a non-nullable value type.
            return canExecute((T)parameter);
        }

        /// <summary>
        /// Raised when the result of CanExecute may have changed.
        /// </summary>
        public event EventHandler CanExecuteChanged;

        /// <summary>
        /// Some subclasses might need explicit control of the CanExecuteChanged
        /// event.  This allows triggering the event.
        /// </summary>
        public void RaiseCanExecuteChanged()
        {
            // This class never raises the event on its own. Only this method tells bound controls
            // to call CanExecute again.
            if (CanExecuteChanged != null)
            {
                CanExecuteChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Runs the command's execute function.
        /// </summary>
        /// <param name="parameter">
        /// Parameter passed to the execute function.
        /// </param>
        public void Execute(object parameter)
        {
            // This is the same cast as in CanExecute, so Execute fails on the same parameters.
            execute((T)parameter);
        }
    }

    /// <summary>
    /// Non-generic Silverlight command class for ViewModel binding.
    /// </summary>
    public class ViewModelCommand : ICommand
    {
        private readonly Action execute;
        private readonly Func<bool> canExecute;

        /// <summary>
        /// Construct a new command.
        /// </summary>
        /// <param name="execute">Function to execute.</param>
        /// <param name="canExecute">
        /// Method to validate conditions to run the Execute method.
        /// </param>
        public ViewModelCommand(Action execute, Func<bool> canExecute)
        {
            this.execute = execute;
            this.canExecute = canExecute;
        }

        /// <summary>
        /// Construct a non-restrictive command.  The execute task will always 
        /// run.
        /// </summary>
        /// <param name="execute">Function to execute.</param>
        public ViewModelCommand(Action execute)
        {
            this.execute = execute;
            // The check always returns true, so bound controls stay enabled whatever parameter
            // they pass.
            this.canExecute = () => { return true; };
        }

        /// <summary>
        /// Answers the question: Is it okay to run the Execute method?
        /// </summary>
        /// <param name="parameter">Parameter to pass to Execute method.</param>
        /// <returns>True, if it's okay to run Execute.</returns>
        public bool CanExecute(object parameter)
        {
            // The binding parameter is ignored, so enablement depends only on the supplied
            // delegate.
            return canExecute();
        }

        /// <summary>
        /// Raised when the result of CanExecute may have changed.
        /// </summary>
        public event EventHandler CanExecuteChanged;

        /// <summary>
        /// Some subclasses might need explicit control of the CanExecuteChanged
        /// event.  This allows triggering the event.
        /// </summary>
        public void RaiseCanExecuteChanged()
        {
            // As in the generic command, only an explicit call here makes bound controls re-query
            // CanExecute.
            if (CanExecuteChanged != null)
            {
                CanExecuteChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Runs the command's execute function.
        /// </summary>
        /// <param name="parameter">
        /// Ignored.
        /// </param>
        public void Execute(object parameter)
        {
            execute();
        }
    }
}
