/*
 * ICommand that hands Execute and CanExecute to the delegates it is given, so buttons can bind to
 * view-model methods.
 */
using System;
using System.Windows.Input;

namespace Common.Command
{
    /// <summary>
    /// 把执行与可执行判断交给委托的命令
    /// </summary>
    public class RelayCommand : ICommand
    {
        private readonly Action<object> _execute;
        private readonly Predicate<object> _canExecute;

        public RelayCommand(Action<object> execute)
            : this(execute, null)
        {
        }

        public RelayCommand(Action<object> execute, Predicate<object> canExecute)
        {
            if (execute == null)
            {
                // Fails when the command is built rather than on the first click.
                throw new ArgumentNullException("execute");
            }
            _execute = execute;
            _canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged
        {
            // Subscriptions go to CommandManager.RequerySuggested, so WPF re-asks CanExecute after
            // input and focus changes without the command raising the event itself.
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public bool CanExecute(object parameter)
        {
            // With no predicate, the command is always executable.
            return _canExecute == null || _canExecute(parameter);
        }

        public void Execute(object parameter)
        {
            _execute(parameter);
        }
    }
}
