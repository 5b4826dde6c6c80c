using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using QuasaDex.Misc.Core.Logging;

namespace QuasaDex.Misc.Core
{
    /// <summary>
    /// Runs at most one task per key at a time; callers with the same key while it runs share that
    /// task's outcome.
    /// </summary>
    public class NMTaskCollapser
    {
        private readonly IDictionary<string, Task> _tasks = new Dictionary<string, Task>();

        private readonly string _tag;

        public NMTaskCollapser()
            : this("NMTaskCollapser")
        {
        }

        public NMTaskCollapser(string tag)
        {
            // The tag is used as a format string, so "{0}" in it becomes this instance's hash
            // code.
            _tag = string.Format(tag, GetHashCode());
        }

        public Task RunCollapsed(string collapseKey, Func<Task> delayedTaskRunnerFunc)
        {
            return RunCollapsed(collapseKey, delayedTaskRunnerFunc, new CancellationToken());
        }

        public Task RunCollapsed(string collapseKey, Func<Task> delayedTaskRunnerFunc, CancellationToken cancellationToken)
        {
            // Wraps the plain task so it can go through the generic path; the true result is
            // discarded.
            return RunCollapsed(collapseKey, async () => { await delayedTaskRunnerFunc(); return true; }, cancellationToken);
        }

        /// <summary>
        /// Callers with the same key but a different TResult get a null from the cast in the
        /// collapse branch.
        /// </summary>
        protected Task<TResult> RunCollapsed<TResult>(string collapseKey, Func<Task<TResult>> delayedTaskRunnerFunc, CancellationToken cancellationToken)
        {
            Task task;
            Task<TResult> result;            

            // The lock makes check and insert atomic so two callers cannot both start a task for
            // one key.
            lock (_tasks)
            {
                if (!_tasks.TryGetValue(collapseKey, out task))
                {
                    // The runner is invoked under the lock, so its synchronous part blocks other
                    // keys; it must not call back into this instance on another thread.
                    result = delayedTaskRunnerFunc();                    

                    // The raw task is stored, so collapsed callers attach to it rather than to the
                    // removal continuation.
                    _tasks[collapseKey] = result;

                    // Removal runs once the task ends in any state, so the next call with this key
                    // starts a fresh task.
                    result = CreateContinuationTask<TResult>(result, () => TaskHasFinished(collapseKey));

                    NMLog.Log(_tag, "running task for key: {0}", collapseKey);
                }
                else
                {
                    result = task as Task<TResult>;
                    NMLog.Log(_tag, "did collapse for key: {0}", collapseKey);
                }

                // we also need to enable cancellation for this continuation because 
                // the cancellation token passed as an argument is used to enable cancellation for the current task 
                result = CreateContinuationTask<TResult>(result, null, cancellationToken);
            }

            return result;
        }

        /// <summary>
        /// Runs in a continuation thread, hence the lock.
        /// </summary>
        private void TaskHasFinished(string collapseKey)
        {
            lock (_tasks)
            {
                _tasks.Remove(collapseKey);
            }
        }

        /// <summary>
        /// Mirrors the base task's outcome; when the token is cancelled the continuation itself is
        /// cancelled and never runs.
        /// </summary>
        private Task<TResult> CreateContinuationTask<TResult>(Task<TResult> baseTask, Action onContinue, CancellationToken cancellationToken = new CancellationToken())
        {                   
            var continuationSpecificCancellationTokenSource = new CancellationTokenSource();

            // chain the continuation (of cancellation within a continuation) and the cancellation source for the base task
            var cancellationRegistration = cancellationToken.Register(() => continuationSpecificCancellationTokenSource.Cancel());

            return baseTask.ContinueWith(previousTask =>
            {
                cancellationRegistration.Dispose();
                if (onContinue != null)
                {
                    onContinue();
                }
                        
                switch (previousTask.Status)
                {
                    case TaskStatus.RanToCompletion:
                        // Faulted base tasks rethrow their AggregateException, so callers see it
                        // wrapped one level deeper.
                        return previousTask.Result;
                    case TaskStatus.Faulted:
                        throw previousTask.Exception;
                    case TaskStatus.Canceled:
                        continuationSpecificCancellationTokenSource.Cancel();
                        continuationSpecificCancellationTokenSource.Token.ThrowIfCancellationRequested();
                        // despite the cancellation there must be returned something, 
                        // so don't be surprised if this new task returns default-TResult later on
                        return default(TResult);
                    default:
                        throw new Exception("Illegal state");
                }
            }, continuationSpecificCancellationTokenSource.Token);
        }
    }

    /// <summary>
    /// NMTaskCollapser which takes a return type for the delayed task.
    /// The result of the delayed task will be returned by every RunCollapsed-task.
    /// </summary>
    /// <typeparam name="TResult">Return type of the delayed task</typeparam>
    public class NMTaskCollapser<TResult> : NMTaskCollapser where TResult : class
    {
        public NMTaskCollapser()
        {
        }

        public NMTaskCollapser(string tag) : base(tag)
        {
        }

        /// <summary>
        /// Runs the given task if no other task with the same key as the given one is already registered.
        /// </summary>
        public Task<TResult> RunCollapsed(string collapseKey, Func<Task<TResult>> delayedTaskRunnerFunc)
        {
            return base.RunCollapsed(collapseKey, delayedTaskRunnerFunc, new CancellationToken());
        }

        /// <summary>
        /// Runs the given task if no other task with the same key as the given one is already registered.
        /// </summary>
        public Task<TResult> RunCollapsed(string collapseKey, Func<Task<TResult>> delayedTaskRunnerFunc, CancellationToken cancellationToken)
        {
            return base.RunCollapsed(collapseKey, delayedTaskRunnerFunc, cancellationToken);
        }
    }
}
