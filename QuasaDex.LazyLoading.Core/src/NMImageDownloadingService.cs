/*
 * Downloads a URL into a new file under a temp folder of the MvvmCross file store and returns that
 * file's native path. Calls are keyed by the URL's AbsoluteUri through a task collapser. The
 * download itself runs with a token that is never cancelled, while the caller's token is handed to
 * the collapser. Each download is bracketed by start and stop calls on the data transfer monitor,
 * marks the temp folder to be skipped by backups, and rejects non-success HTTP statuses.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using MvvmCross.Platform;
using MvvmCross.Plugins.File;
using QuasaDex.Misc.Core;
using QuasaDex.Misc.Core.Backup;
using QuasaDex.Misc.Core.Logging;
using QuasaDex.Network.Core.DataTransferMonitor;
using QuasaDex.Network.Core.Http;
using QuasaDex.Network.Core.BasicAuth;

namespace QuasaDex.LazyLoading.Core
{
    public class NMImageDownloadingService : INMImageDownloadingService
    {
        private const string LogTag = "NMImageDownloadingService";
        private const string HttpClientIdentifier = "NMImageDownloadingService";

        private const string TempDirectory = "temp";

        private readonly IMvxFileStore _fileStore;
        private readonly INMBackupService _backupService;
        private readonly INMDataTransferMonitorService _dataTransferMonitorService;
        private readonly INMHttpClientPool _httpClientPool;
        private readonly INMBasicAuthService _basicAuthService;

        /// <summary>
        /// Created lazily from the shared pool on first use and then kept for the life of the
        /// service.
        /// </summary>
        private HttpClient _httpClient;

        private readonly NMTaskCollapser<string> _taskCollapser = new NMTaskCollapser<string>("NMDownloadCollapser");

        public NMImageDownloadingService(IMvxFileStore fileStore, INMBackupService backupService,
            INMDataTransferMonitorService dataTransferMonitorService,
             INMHttpClientPool httpClientPool, INMBasicAuthService basicAuthService)
        {
            _fileStore = fileStore;
            _backupService = backupService;
            _dataTransferMonitorService = dataTransferMonitorService;
            _httpClientPool = httpClientPool;
            _basicAuthService = basicAuthService;
        }

        protected virtual HttpClient HttpClient
        {
            get
            {
                if (_httpClient == null)
                    _httpClient = _httpClientPool.GetOrCreateHttpClient(HttpClientIdentifier, null);
                return _httpClient;
            }
        }

        /// <summary>
        /// Virtual hook that lets a subclass change the request before it is sent; by default it
        /// adds inline basic authentication to the message.
        /// </summary>
        protected virtual void PrepareHttpRequestMessage(HttpRequestMessage httpRequestMessage)
        {
            _basicAuthService.PrepareHttpRequestMessageWithInlineBasicAuth(httpRequestMessage);
        }

        /// <summary>
        /// The work is shared per AbsoluteUri through the collapser; the inner download always gets
        /// a default token, and only the collapser sees the caller's token.
        /// </summary>
        public Task<string> GetUrlContentsAsync(Uri url, CancellationToken cancellationToken)
        {
            return _taskCollapser.RunCollapsed(url.AbsoluteUri,
                () => DoGetUrlContentsAsync(url, new CancellationToken()), cancellationToken);
        }

        private async Task<string> DoGetUrlContentsAsync(Uri url, CancellationToken cancellationToken)
        {
            // A new GUID file name is created on each download, so repeated downloads of the same
            // URL write separate files.
            var tempFilePath = GetTempPathForUrl(url);
            var absoluteTempFilePath = _fileStore.NativePath(tempFilePath);
            try
            {
                _dataTransferMonitorService.StartDataTransfer();
                var httpRequestMessage = new HttpRequestMessage(HttpMethod.Get, url);
                PrepareHttpRequestMessage(httpRequestMessage);
                NMLog.Log(LogTag, "Starting image download from url: {0}", url);
                using (var response = await HttpClient.SendAsync(httpRequestMessage, cancellationToken).ConfigureAwait(false))
                {
                    NMLog.Log(LogTag, "Response received with status code: {0}", response.StatusCode);
                    // A non-success status throws before anything is written to disk.
                    response.EnsureSuccessStatusCode();
                    using (var httpStream = await response.Content.ReadAsStreamAsync().ConfigureAwait(false))
                    {
                        // The folder is created only after a successful response, and it is
                        // flagged to be skipped by backups before the file is written.
                        _fileStore.EnsureFolderExists(Path.GetDirectoryName(tempFilePath));
                        _backupService.SetSkipBackupAttribute(Path.GetDirectoryName(absoluteTempFilePath), true);
                        NMLog.Log(LogTag, "Writing image data to disk location: {0}", tempFilePath);
                        _fileStore.WriteFile(tempFilePath, stream => httpStream.CopyTo(stream));
                    }
                }
            }
            catch (Exception ex)
            {
                // Cancellations are rethrown without an error log; every other exception is logged
                // through Mvx.Error and then rethrown.
                if (!(ex is OperationCanceledException))
                    Mvx.Error("Unexpected Exception while lazily loading image from url: {0}, {1}, {2}, {3}", url, ex, ex.Message, ex.StackTrace);
                throw ex;
            }
            finally
            {
                // Runs on success, failure and cancellation alike, so each StartDataTransfer is
                // matched by a stop.
                _dataTransferMonitorService.StopDataTransfer();
            }
            return absoluteTempFilePath;
        }

        /// <summary>
        /// Keeps the URL's extension; for example, a URL ending in photo.jpg gives temp/&lt;new
        /// GUID&gt;.jpg.
        /// </summary>
        private string GetTempPathForUrl(Uri url)
        {
            return TempDirectory + "/" + Guid.NewGuid() + Path.GetExtension(url.AbsoluteUri);
        }
    }
}
