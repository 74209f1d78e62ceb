using System;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Captura
{
    /// <summary>Command running an asynchronous action; availability comes from a predicate.</summary>
    public class AsyncDelegateCommand : ICommand
    {
        readonly Func<Task> _action;
        readonly Func<bool> _canExecute;

        public AsyncDelegateCommand(Func<Task> Action, Func<bool> CanExecute)
        {
            _action = Action;
            _canExecute = CanExecute;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object Parameter) => _canExecute();

        // ICommand.Execute returns void, so the action is started and not awaited by the caller.
        public async void Execute(object Parameter) => await _action();

        public void RaiseCanExecuteChanged() => CanExecuteChanged?.Invoke(this, EventArgs.Empty);
    }
}
