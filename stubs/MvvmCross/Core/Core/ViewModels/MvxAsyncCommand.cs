// Stand-in for MvvmCross.Core.ViewModels.MvxAsyncCommand: a command running a task; not executable again while running
// unless concurrent executions are allowed
using System;
using System.Threading;
using System.Threading.Tasks;

namespace MvvmCross.Core.ViewModels
{
    public class MvxAsyncCommand : MvxCommandBase
    {
        readonly Func<Task> _execute;
        readonly Func<bool> _canExecute;
        readonly bool _allowConcurrentExecutions;
        int _running;

        public MvxAsyncCommand(Func<Task> execute, Func<bool> canExecute = null, bool allowConcurrentExecutions = false)
        {
            _execute = execute;
            _canExecute = canExecute;
            _allowConcurrentExecutions = allowConcurrentExecutions;
        }

        public bool IsRunning => Volatile.Read(ref _running) > 0;

        public override bool CanExecute(object parameter)
            => (_allowConcurrentExecutions || !IsRunning) && (_canExecute == null || _canExecute());

        public override async void Execute(object parameter)
        {
            try
            {
                await ExecuteAsync(parameter);
            }
            catch (OperationCanceledException)
            {
            }
        }

        public async Task ExecuteAsync(object parameter = null)
        {
            if (!CanExecute(parameter))
                return;
            Interlocked.Increment(ref _running);
            RaiseCanExecuteChanged();
            try
            {
                await _execute();
            }
            finally
            {
                Interlocked.Decrement(ref _running);
                RaiseCanExecuteChanged();
            }
        }
    }
}
