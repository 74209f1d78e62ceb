/*
 * ICommand whose enabled flag is set by its owner: CanExecute only reads the stored flag, and
 * RaiseCanExecuteChanged replaces it and notifies listeners.
 */
using System;
using System.Windows.Input;

namespace Captura
{
    /// <summary>Command whose availability is pushed by its owner instead of queried.</summary>
    public class DelegateCommand : ICommand
    {
        readonly Action _action;
        bool _canExecute;

        public DelegateCommand(Action Action, bool CanExecute)
        {
            _action = Action;
            _canExecute = CanExecute;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object Parameter) => _canExecute;

        /// <summary>
        /// Runs the action whatever the flag holds, so callers must check CanExecute first.
        /// </summary>
        public void Execute(object Parameter) => _action();

        public void RaiseCanExecuteChanged(bool CanExecute)
        {
            // The flag is stored before the event fires, so handlers that call CanExecute read the
            // new value.
            _canExecute = CanExecute;
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
