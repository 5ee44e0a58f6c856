using System;
using System.Windows.Input;

namespace CefSharp.MinimalExample.Wpf
{
    /// <summary>
    /// Command that runs an action; the string form gets the command parameter as text.
    /// </summary>
    public class DelegateCommand : ICommand
    {
        private readonly Action<string> _execute;

        public DelegateCommand(Action execute) : this(u => execute())
        {
        }

        public DelegateCommand(Action<string> execute)
        {
            _execute = execute;
        }

        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            _execute(parameter?.ToString());
        }
    }
}
