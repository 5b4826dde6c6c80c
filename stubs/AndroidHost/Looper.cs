// Stand-in for Android's main looper: work posted to the main thread (navigation, await continuations, typed lines) runs here in turn.
using System;
using System.Collections.Concurrent;
using System.Threading;

namespace AndroidHost
{
    public sealed class Looper : SynchronizationContext
    {
        readonly BlockingCollection<Action> _queue = new BlockingCollection<Action>();

        public override void Post(SendOrPostCallback d, object state)
        {
            try
            {
                _queue.Add(() => d(state));
            }
            catch (InvalidOperationException)
            {
                // the looper has quit
            }
        }

        // Runs until Quit.
        public void Loop()
        {
            foreach (var work in _queue.GetConsumingEnumerable()) Run(work);
        }

        // Runs until the condition holds or the time is up; true if it holds.
        public bool RunUntil(Func<bool> condition, TimeSpan timeout)
        {
            var end = DateTime.UtcNow + timeout;
            while (!condition() && DateTime.UtcNow < end)
            {
                if (_queue.TryTake(out var work, 20)) Run(work);
            }
            return condition();
        }

        public void Quit() => _queue.CompleteAdding();

        // An exception on the main thread would end the app on a device; here it is shown and the loop goes on.
        static void Run(Action work)
        {
            try
            {
                work();
            }
            catch (Exception e)
            {
                Host.Print("[crash] " + e);
            }
        }
    }
}
