/*
 * Wraps a delegate as an ICommand that can always run; because CanExecute never changes, the
 * CanExecuteChanged accessors keep no handlers and the event is never raised.
 */
using System;
using System.Windows.Input;

namespace SYDENOR.SmartSPC.Common.Command
{
    public class RelayCommand : ICommand
    {
        private readonly Action<object> _Execute;

        public RelayCommand(Action<object> execute)
        {
            _Execute = execute ?? throw new ArgumentNullException(nameof(execute));
        }

        public event EventHandler CanExecuteChanged { add { } remove { } }

        public bool CanExecute(object parameter) => true;

        public void Execute(object parameter) => _Execute(parameter);
    }
}
