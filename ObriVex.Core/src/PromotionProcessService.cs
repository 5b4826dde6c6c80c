/*
 * Serves the promotion image and decides when to fetch it again. A flag starts true, so the first
 * request always goes to the backend; a successful fetch clears it. Each app-foreground message
 * sets it again and publishes a refresh message so listeners can request the image anew.
 * Initialize must be called before foreground events can mark the image stale.
 */
using System;
using System.Threading.Tasks;
using MvvmCross.Plugins.Messenger;
using QuasaDex.MvvmCross.Core;

namespace ObriVex.Core
{
  public class PromotionProcessService : IPromotionProcessService
  {
    private readonly ISessionProcessService _sessionProcessService;
    private readonly IPromotionBackendService _promotionBackendService;
    private readonly IPromotionDataService _promotionDataService;
    private readonly IMvxMessenger _messenger;
    /// <summary>
    /// Held so the messenger subscription stays alive; MvvmCross keeps subscriptions only while
    /// their token is referenced.
    /// </summary>
    private MvxSubscriptionToken _appWillEnterForegroundToken;
    /// <summary>
    /// Starts true so the first call after construction fetches, even when a stored image exists.
    /// </summary>
    private bool _shouldRefreshImage = true;

    public PromotionProcessService(
      ISessionProcessService sessionProcessService,
      IPromotionBackendService promotionBackendService,
      IPromotionDataService promotionDataService,
      IMvxMessenger messenger)
    {
      _sessionProcessService = sessionProcessService;
      _promotionBackendService = promotionBackendService;
      _promotionDataService = promotionDataService;
      _messenger = messenger;
    }

    public void Initialize()
    {
      _appWillEnterForegroundToken = _messenger.Subscribe<NMAppWillEnterForegroundMessage>(OnAppWillEnterForeground);
    }

    public async Task<ImageResource> GetPromotionImage()
    {
      // Also fetches when nothing is stored. If the fetch throws, the flag stays set and the
      // stored image is left as it was.
      if (_shouldRefreshImage || _promotionDataService.PromotionImage == null)
      {
        _promotionDataService.PromotionImage = await _sessionProcessService
                  .InvokeWithSessionToken(async (token) => await _promotionBackendService.GetPromotionImage(token).ConfigureAwait(false))
                  .ConfigureAwait(false);
        // Cleared only after the new image has been stored, so later calls read from storage until
        // the next foreground event.
        _shouldRefreshImage = false;
      }
      return _promotionDataService.PromotionImage;
    }

    /// <summary>
    /// Marks the image stale first and then publishes, so a listener that asks for the image right
    /// away gets a fresh fetch.
    /// </summary>
    void OnAppWillEnterForeground(NMAppWillEnterForegroundMessage message)
    {
      _shouldRefreshImage = true;
      _messenger.Publish(new RefreshPromotionImageMessage(this));
    }
  }
}
