/*
 * Turns the current session's access token into a web address for one of several campaign games.
 * Each public method hands a callback to the session service, which calls it with a token. The
 * callback builds the URL on a thread-pool task and completes a TaskCompletionSource that the
 * caller awaits. The backend URL service chooses the address for each game, and AbsoluteUri gives
 * it as a string. The six methods differ only in which backend getter they call, so a change to
 * completion or error handling has to be repeated in each of them.
 */
using System.Threading.Tasks;
using QuasaDex.Misc.Core.Url;

namespace ObriVex.Core
{
    public class CampainGameOpenerService : ICampainGameOpenerService
    {
        private readonly ISessionProcessService _sessionProcessService;
        private readonly INMUrlHelperService _urlHelperService;
        private readonly IBackendUrlService _backendUrlService;

        public CampainGameOpenerService(
            ISessionProcessService sessionProcessService,
            INMUrlHelperService urlHelperService,
            IBackendUrlService backendUrlService
        )
        {
            this._sessionProcessService = sessionProcessService;
            this._urlHelperService = urlHelperService;
            this._backendUrlService = backendUrlService;
        }

        /// <summary>
        /// The token callback runs the URL build through Task.Run, and the task completes when
        /// SetResult is called. A failure of the session call or of the URL build is set on tcs, so
        /// the returned task then fails with it.
        /// </summary>
        public Task<string> OpenGame()
        {
            // Separates the returned task from the session call's own task. The caller gets the
            // string result, while the task from InvokeWithSessionToken is used only to pass on
            // errors.
            var tcs = new TaskCompletionSource<string>();
            // The OnlyOnFaulted continuation passes on the inner exceptions rather than the
            // AggregateException, so awaiting tcs.Task rethrows the first original exception.
            // TrySetException is used because tcs may already hold a result, in which case the
            // call just returns false.
            this._sessionProcessService.InvokeWithSessionToken(
                (token) => {
                    return Task.Run(() => {
                        // Because this runs inside Task.Run, a throw from the URL getter or from
                        // AbsoluteUri faults the Task.Run task and does not reach the calling
                        // thread directly.
                        var webUrl = this._backendUrlService.GetCampainGameUrl(token.AccessToken).AbsoluteUri;
                        // SetResult throws if tcs is already completed, so this has to stay the
                        // only place that sets a result.
                        tcs.SetResult(webUrl);
                    });
                }, true
            ).ContinueWith(t => tcs.TrySetException(t.Exception.InnerExceptions), TaskContinuationOptions.OnlyOnFaulted);

            return tcs.Task;
        }

        /// <summary>
        /// Same flow as OpenGame, with the address taken from GetBigMacRocksGameUrl.
        /// </summary>
        public Task<string> OpenBigMacRocksGame()
        {
            var tcs = new TaskCompletionSource<string>();
            this._sessionProcessService.InvokeWithSessionToken(
                (token) => {
                    return Task.Run(() => {
                        var webUrl = this._backendUrlService.GetBigMacRocksGameUrl(token.AccessToken).AbsoluteUri;
                        tcs.SetResult(webUrl);
                    });
                }, true
            ).ContinueWith(t => tcs.TrySetException(t.Exception.InnerExceptions), TaskContinuationOptions.OnlyOnFaulted);

            return tcs.Task;
        }

        /// <summary>
        /// Same flow as OpenGame, with the address taken from GetContestGameUrl.
        /// </summary>
        public Task<string> OpenContestGame()
        {
            var tcs = new TaskCompletionSource<string>();
            this._sessionProcessService.InvokeWithSessionToken(
                (token) => {
                    return Task.Run(() => {
                        var webUrl = this._backendUrlService.GetContestGameUrl(token.AccessToken).AbsoluteUri;
                        tcs.SetResult(webUrl);
                    });
                }, true
            ).ContinueWith(t => tcs.TrySetException(t.Exception.InnerExceptions), TaskContinuationOptions.OnlyOnFaulted);

            return tcs.Task;
        }

        /// <summary>
        /// Same flow as OpenGame, with the address taken from GetAdventGameUrl.
        /// </summary>
        public Task<string> OpenAdventGame()
        {
            var tcs = new TaskCompletionSource<string>();
            _sessionProcessService.InvokeWithSessionToken(
                (token) => {
                    return Task.Run(() => {
                        var webUrl = this._backendUrlService.GetAdventGameUrl(token.AccessToken).AbsoluteUri;
                        tcs.SetResult(webUrl);
                    });
                }, true
            ).ContinueWith(t => tcs.TrySetException(t.Exception.InnerExceptions), TaskContinuationOptions.OnlyOnFaulted);

            return tcs.Task;
        }

        /// <summary>
        /// Same flow as OpenGame, with the address taken from GetEasterGameUrl.
        /// </summary>
        public Task<string> OpenEasterGame()
        {
            var tcs = new TaskCompletionSource<string>();
            _sessionProcessService.InvokeWithSessionToken(
                (token) => {
                    return Task.Run(() => {
                        var webUrl = this._backendUrlService.GetEasterGameUrl(token.AccessToken).AbsoluteUri;
                        tcs.SetResult(webUrl);
                    });
                }, true
            ).ContinueWith(t => tcs.TrySetException(t.Exception.InnerExceptions), TaskContinuationOptions.OnlyOnFaulted);

            return tcs.Task;
        }

        /// <summary>
        /// Same flow as OpenGame, with the address taken from GetSchirmeSpannenGameUrl.
        /// </summary>
        public Task<string> OpenSchirmeSpannenGame()
        {
            var tcs = new TaskCompletionSource<string>();
            _sessionProcessService.InvokeWithSessionToken(
                (token) => {
                    return Task.Run(() => {
                        var webUrl = this._backendUrlService.GetSchirmeSpannenGameUrl(token.AccessToken).AbsoluteUri;
                        tcs.SetResult(webUrl);
                    });
                }, true
            ).ContinueWith(t => tcs.TrySetException(t.Exception.InnerExceptions), TaskContinuationOptions.OnlyOnFaulted);

            return tcs.Task;
        }
    }
}
