// Stand-in for MvvmCross.Core.ViewModels.IMvxCommand / MvxCommand / MvxCommand<T>: ICommands around delegates
using System;
using System.Windows.Input;

namespace MvvmCross.Core.ViewModels
{
    public interface IMvxCommand : ICommand
    {
        void RaiseCanExecuteChanged();
        void Execute();
        bool CanExecute();
    }

    public abstract class MvxCommandBase : IMvxCommand
    {
        /// <summary>
        /// CanExecuteChanged here is a plain event that holds its handlers strongly; MvvmCross's
        /// MvxCommandBase routes it through a command helper that by default keeps only weak
        /// references.
        /// </summary>
        public event EventHandler CanExecuteChanged;

        public void RaiseCanExecuteChanged() => CanExecuteChanged?.Invoke(this, EventArgs.Empty);

        public abstract bool CanExecute(object parameter);
        public abstract void Execute(object parameter);

        public bool CanExecute() => CanExecute(null);
        public void Execute() => Execute(null);
    }

    public class MvxCommand : MvxCommandBase
    {
        readonly Action _execute;
        readonly Func<bool> _canExecute;

        public MvxCommand(Action execute, Func<bool> canExecute = null)
        {
            _execute = execute;
            _canExecute = canExecute;
        }

        public override bool CanExecute(object parameter) => _canExecute == null || _canExecute();

        public override void Execute(object parameter)
        {
            if (CanExecute(parameter))
                _execute();
        }
    }

    public class MvxCommand<T> : MvxCommandBase
    {
        readonly Action<T> _execute;
        readonly Func<T, bool> _canExecute;

        public MvxCommand(Action<T> execute, Func<T, bool> canExecute = null)
        {
            _execute = execute;
            _canExecute = canExecute;
        }

        static T Cast(object parameter) => parameter == null ? default(T) : (T)parameter;

        public override bool CanExecute(object parameter) => _canExecute == null || _canExecute(Cast(parameter));

        public override void Execute(object parameter)
        {
            if (CanExecute(parameter))
                _execute(Cast(parameter));
        }
    }
}
