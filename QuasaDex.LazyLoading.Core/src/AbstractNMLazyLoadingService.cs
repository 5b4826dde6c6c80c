/*
 * Keeps at most one pending image load per image view, in a dictionary guarded by locking on that
 * dictionary. A new request for a view either joins the running one, when URL, required size and
 * caching flag match, or cancels it and registers a replacement. The replacement clears the view,
 * calls the subclass's platform loader, assigns the image and runs the callback. Whichever of
 * completion or cancellation comes first removes the entry. Subclasses supply view sizing, view
 * preparation, image assignment and the actual load; the URL's hash serves as a request identifier
 * handed to the view hooks.
 */
using MvvmCross.Platform;
using MvvmCross.Platform.Platform;
using QuasaDex.Misc.Core;
using QuasaDex.Misc.Core.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;

namespace QuasaDex.LazyLoading.Core
{
    public abstract class AbstractNMLazyLoadingService<TImage, TImageView> : INMLazyLoadingService<TImage, TImageView>
        where TImage : class
        where TImageView : class
    {
        private const string LogTag = "AbstractNMLazyLoadingService";

        /// <summary>
        /// Maps each image view to its single live request, so the view type's equality and hash
        /// code decide which calls count as the same view.
        /// </summary>
        private readonly IDictionary<TImageView, LoadRequest> _currentLoadRequests;

        /// <summary>
        /// Returns the task of the request now responsible for the view: a joined running task, an
        /// already completed task for a null URL, or a newly started load.
        /// </summary>
        public Task LoadImageAsync(Uri imageUrl, TImageView imageView, bool scaleImage = true, Action<TImage> onImageSet = null, 
            bool allowCachedResult = true, string cacheKeyPrefix = null, bool clearImageViewBeforeLoad = true)
        {
            lock (_currentLoadRequests)
            {
                var loadRequestIdentifier = GetLoadRequestIdentifier(imageUrl);
                // The view is prepared before the join check, so even a call that joins a running
                // request passes through this hook; a null URL passes identifier 0.
                PrepareImageViewForLoadRequest(imageView, loadRequestIdentifier);

                LoadRequest loadRequest;
                // Only URL, required size and caching flag are compared; a call that differs only
                // in cache key prefix, callback or clear flag joins the earlier request and its
                // own callback is not run.
                if (TryGetLoadRequest(imageView, imageUrl, scaleImage, allowCachedResult, out loadRequest))
                {
                    NMLog.Log(LogTag, "joining running load request for image view {0} from {1} with scaling {2}",
                        imageView.GetHashCode(), imageUrl, scaleImage);
                    return loadRequest.Task;
                }

                if (imageUrl == null)
                {
                    NMLog.Log(LogTag, "clearing image from image view {0} because load for null url was requested",
                        imageView.GetHashCode());
                    // Cancelling first stops any earlier load for this view from assigning its
                    // image after the view has been cleared.
                    CancelLoading(imageView);
                    // No identifier is passed, so the default 0 is used, the same value
                    // GetLoadRequestIdentifier gives for a null URL.
                    AssignImageToImageView(default(TImage), imageView);
                    return Task.FromResult(true);
                }

                NMLog.Log(LogTag, "loading image for image view {0} from {1} with scaling {2}",
                    imageView.GetHashCode(), imageUrl, scaleImage);
                // Registers the new request in the dictionary before its task exists; the task is
                // attached on the next line while the lock is still held, so no other caller sees
                // the request without a task.
                loadRequest = CancelAndRequeueLoadForImageView(imageView, imageUrl, scaleImage, allowCachedResult, cacheKeyPrefix, clearImageViewBeforeLoad, onImageSet);
                loadRequest.Task = StartLoadRequest(loadRequest);
                // The entry is removed when the load ends. A cancelled load's task also ends as
                // completed, because the cancellation is caught, after whoever cancelled it has
                // already removed its entry.
                loadRequest.Task.ContinueWith(previousTask =>
                {
                    // A cancelled task is not expected here, because StartLoadRequest catches
                    // OperationCanceledException; a faulted load, such as a failed download, also
                    // frees the view's slot.
                    if (previousTask.Status == TaskStatus.RanToCompletion || previousTask.Status == TaskStatus.Faulted)
                    {
                        lock (_currentLoadRequests)
                        {
                            // Removal is by request: a newer request registered for the view
                            // before this continuation ran keeps its entry.
                            LoadRequest currentLoadRequest;
                            if (_currentLoadRequests.TryGetValue(loadRequest.ImageView, out currentLoadRequest) && currentLoadRequest == loadRequest)
                                _currentLoadRequests.Remove(loadRequest.ImageView);
                        }
                    }
                });
                return loadRequest.Task;
            }
        }

        /// <summary>
        /// The view is cleared synchronously, since the method runs up to its first await before
        /// returning, so the clear happens while LoadImageAsync still holds the lock.
        /// </summary>
        private async Task StartLoadRequest(LoadRequest loadRequest)
        {
            if (loadRequest.ClearImageViewBeforeLoad)
                AssignImageToImageView(default(TImage), loadRequest.ImageView);

            try
            {
                // Null URLs are handled in LoadImageAsync, so this check only guards direct
                // construction of a request without a source.
                if (loadRequest.SourceUri != null)
                {
                    var imageSize = loadRequest.ImageSize;
                    var image = await LoadAndResizePlatformImageAsync(loadRequest.SourceUri, imageSize,
                        loadRequest.AllowCachedResult, loadRequest.CacheKeyPrefix, loadRequest.CancellationToken);

                    // make sure we didn't get cancelled since we last checked
                    loadRequest.CancellationToken.ThrowIfCancellationRequested();

                    // The identifier is derived again from the request's URL, so it matches what
                    // PrepareImageViewForLoadRequest received for the same URL.
                    var loadRequestIdentifier = GetLoadRequestIdentifier(loadRequest.SourceUri);
                    AssignImageToImageView(image, loadRequest.ImageView, loadRequestIdentifier);

                    if (loadRequest.OnImageSet != null)
                        loadRequest.OnImageSet(image);
                }
            } catch (OperationCanceledException)
            {
                NMLog.Log(LogTag, "load cancelled for image view {0} from {1} for image size {2}",
                    loadRequest.ImageView.GetHashCode(), loadRequest.SourceUri, loadRequest.ImageSize);
            }
        }

        /// <summary>
        /// Goes straight to the platform loader without a view or a dictionary entry; the token
        /// comes from a source that is never cancelled, and the default 0x0 size asks for no
        /// particular size.
        /// </summary>
        public Task<TImage> LoadCachedImageAsync(Uri url, string cacheKeyPrefix = null)
        {
            var cancellationToken = new CancellationTokenSource().Token;
            return LoadAndResizePlatformImageAsync(url, new NMImageSize(), true, cacheKeyPrefix, cancellationToken);
        }

        public void CancelLoading()
        {
            CancelLoading(null);
        }

        /// <summary>
        /// A null view cancels every pending request; otherwise only the entry equal to the given
        /// view is cancelled and removed.
        /// </summary>
        public void CancelLoading(TImageView imageView)
        {
            lock (_currentLoadRequests)
            {
                var pendingImageViews = this._currentLoadRequests.Keys;
                var imageViewsToRemove = new List<TImageView>();
                foreach (var pendingImageView in pendingImageViews)
                {
                    if (imageView == null || pendingImageView.Equals(imageView))
                    {
                        // Each cancelled view is prepared for cancellation before its token is
                        // cancelled.
                        PrepareImageViewForLoadRequestCancellation(pendingImageView);
                        _currentLoadRequests[pendingImageView].CancellationTokenSource.Cancel();
                        imageViewsToRemove.Add(pendingImageView);
                    }
                }
                // Entries are removed after enumeration ends, because removing keys while
                // enumerating the dictionary's Keys collection throws InvalidOperationException.
                foreach (var imageViewToRemove in imageViewsToRemove)
                {
                    _currentLoadRequests.Remove(imageViewToRemove);
                }
            }
        }

        private bool TryGetLoadRequest(TImageView imageView, Uri imageUri, bool scaleImage, bool allowCachedResult, out LoadRequest loadRequest)
        {
            // The lock is re-entrant, so taking it again inside LoadImageAsync's lock does not
            // block.
            lock (_currentLoadRequests)
            {
                if (_currentLoadRequests.TryGetValue(imageView, out loadRequest) &&
                     IsLoadRequestIdentical(loadRequest, imageView, imageUri, scaleImage, allowCachedResult))
                        return true;
                loadRequest = null;
                return false;
            }
        }

        /// <summary>
        /// The required size is recomputed from the view now, so a view that changed size since the
        /// running request started gets a new request instead of joining.
        /// </summary>
        private bool IsLoadRequestIdentical(LoadRequest loadRequest, TImageView imageView, Uri imageUri,
            bool scaleImage, bool allowCachedResult)
        {
            var requiredImageSize = GetRequiredImageSize(imageView, scaleImage);
            var sizesIdentical = loadRequest.ImageSize.Equals(requiredImageSize);
            // Uri's == operator compares the URIs by value, and two null URIs compare equal.
            var uriIdentical = loadRequest.SourceUri == imageUri;
            var cachingIdentical = loadRequest.AllowCachedResult == allowCachedResult;
            return uriIdentical && sizesIdentical && cachingIdentical;
        }

        /// <summary>
        /// The earlier request's token is cancelled and its entry removed before the new one is
        /// stored, so its completion continuation finds a different request in the slot and leaves
        /// the slot alone.
        /// </summary>
        private LoadRequest CancelAndRequeueLoadForImageView(TImageView imageView, Uri imageUri, bool scaleImage, bool allowCachedResult, string cacheKeyPrefix, bool clearImageViewBeforeLoad, Action<TImage> onImageSet)
        {
            lock (_currentLoadRequests)
            {
                LoadRequest loadRequest;
                if (_currentLoadRequests.TryGetValue(imageView, out loadRequest))
                {
                    loadRequest.CancellationTokenSource.Cancel();
                    _currentLoadRequests.Remove(imageView);
                }

                loadRequest = new LoadRequest
                {
                    ImageView = imageView,
                    ImageSize = GetRequiredImageSize(imageView, scaleImage),
                    SourceUri = imageUri,
                    AllowCachedResult = allowCachedResult,
                    CacheKeyPrefix = cacheKeyPrefix,
                    ClearImageViewBeforeLoad = clearImageViewBeforeLoad,
                    OnImageSet = onImageSet,
                    CancellationTokenSource = new CancellationTokenSource()
                };
                _currentLoadRequests[imageView] = loadRequest;
                return loadRequest;
            }
        }

        /// <summary>
        /// Unscaled loads use the default 0x0 size, which NMImageSize treats as invalid; for
        /// example, a 200x100 view with scaling on asks for 200x100, with scaling off for 0x0.
        /// </summary>
        private NMImageSize GetRequiredImageSize(TImageView imageView, bool scaleImage)
        {
            if (imageView != null && scaleImage)
                return GetSizeOfImageView(imageView);
            else
                return new NMImageSize();
        }

        /// <summary>
        /// Mutable record of one view's load; its Task property is filled in only after the request
        /// has been registered.
        /// </summary>
        private class LoadRequest
        {
            public TImageView ImageView { get; set; }

            public NMImageSize ImageSize { get; set; }

            public Uri SourceUri { get; set; }

            public bool AllowCachedResult { get; set; }

            public string CacheKeyPrefix { get; set; }

            public bool ClearImageViewBeforeLoad { get; set; }

            public Action<TImage> OnImageSet { get; set; }

            public Task Task { get; set; }

            public CancellationTokenSource CancellationTokenSource { get; set; }
            /// <summary>
            /// Read from the source on each access, so it reflects cancellation made through the
            /// stored source.
            /// </summary>
            public CancellationToken CancellationToken { get { return CancellationTokenSource.Token; } }
        }

        protected abstract void PrepareImageViewForLoadRequest(TImageView imageView, int loadRequestIdentifier);

        protected abstract void PrepareImageViewForLoadRequestCancellation(TImageView imageView);

        protected abstract NMImageSize GetSizeOfImageView(TImageView imageView);

        protected abstract Task<TImage> LoadAndResizePlatformImageAsync(Uri url, NMImageSize size, bool allowCachedResult, string cacheKeyPrefix,
            CancellationToken cancellationToken);

        /// <summary>
        /// Identifier 0 is the default, and it is also the value used when the view is cleared for
        /// a null URL.
        /// </summary>
        protected abstract void AssignImageToImageView(TImage image, TImageView imageView, int loadRequestIdentifier = 0);

        /// <summary>
        /// Uses the string hash of AbsoluteUri, so equal URLs give equal identifiers and a null URL
        /// gives 0.
        /// </summary>
        private int GetLoadRequestIdentifier(Uri url)
        {
            return (url != null) ? url.AbsoluteUri.GetHashCode() : 0;
        }

        protected AbstractNMLazyLoadingService()
        {
            _currentLoadRequests = new Dictionary<TImageView, LoadRequest>();
        }
    }
}
