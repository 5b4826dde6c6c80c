/*
 * A one-shot timer that runs Callback once after the given number of milliseconds unless Cancel
 * comes first. Start does nothing while a run is pending. After the callback fires, or after
 * Cancel, Start can arm it again.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace QuasaDex.Misc.Core.Timer
{
	public class NMTimer
	{
        readonly int _delay;
		CancellationTokenSource _cancellationTokenSource;

		public NMTimer(int millis, Action callback)
		{
			_delay = millis;
			Callback = callback;
		}

		public Action Callback { get; private set; }

		public void Start()
		{
			if (_cancellationTokenSource == null)
			{
				_cancellationTokenSource = new CancellationTokenSource();
				Execute();
			}
		}

		public void Cancel()
		{
			if (_cancellationTokenSource != null)
			{
				_cancellationTokenSource.Cancel();
				_cancellationTokenSource = null;
			}
		}

        private async void Execute()
        {
            try
            {
                // The token is taken before awaiting, so a Cancel that nulls the field still
                // cancels this run; the resulting cancellation exception is swallowed below.
                var cancellationToken = _cancellationTokenSource.Token;
                await Task.Delay(_delay, cancellationToken);
                cancellationToken.ThrowIfCancellationRequested();
                _cancellationTokenSource = null;

                if (Callback != null)
                {
                    Callback();
                }
            }
            catch (OperationCanceledException)
            {
            }
        }
	}
}
