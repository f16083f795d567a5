// Stand-in for Prism 4's delegate commands: only the members that Winssider and the other
// stand-ins call.
namespace Microsoft.Practices.Prism.Commands {
    using System;
    using System.Windows.Input;

    public class DelegateCommand<T> : ICommand {
        private readonly Action<T> _execute;
        private readonly Func<T, bool> _canExecute;

        public DelegateCommand(Action<T> execute) : this(execute, null) {
        }

        /// <summary>
        /// Accepts a null canExecute as always allowed, and it is protected; Prism 4's matching
        /// constructor is public and throws on a null delegate.
        /// </summary>
        protected DelegateCommand(Action<T> execute, Func<T, bool> canExecute) {
            _execute = execute;
            _canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter) {
            return _canExecute == null || _canExecute((T)parameter);
        }

        public void Execute(object parameter) {
            _execute((T)parameter);
        }

        public void RaiseCanExecuteChanged() {
            EventHandler handler = CanExecuteChanged;
            if (handler != null) {
                handler(this, EventArgs.Empty);
            }
        }
    }

    public class DelegateCommand : DelegateCommand<object> {
        public DelegateCommand(Action execute) : this(execute, () => true) {
        }

        public DelegateCommand(Action execute, Func<bool> canExecute)
            : base(parameter => execute(), parameter => canExecute()) {
        }
    }
}
