/*
 * Stores the promotion image's resource name as a string user preference, so the last fetched
 * image survives restarts.
 */
using QuasaDex.Data.Core.UserPreferences;

namespace ObriVex.Core
{
  public class PromotionDataService : IPromotionDataService
  {
    private const string PromotionImageKey = nameof(PromotionImageKey);
    private readonly INMUserPreferencesService _userPreferencesService;

    public PromotionDataService(INMUserPreferencesService userPreferencesService)
    {
      _userPreferencesService = userPreferencesService;
    }

    public ImageResource PromotionImage
    {
      get
      {
        // An empty or missing preference gives null, which the process service treats as having no
        // cached image.
        if (!string.IsNullOrEmpty(_userPreferencesService.GetString(PromotionImageKey)))
        {
          return new ImageResource
          {
            ResourceName = _userPreferencesService.GetString(PromotionImageKey)
          };
        }
        return null;
      }
      // Only ResourceName is kept; any other data on the image resource is not stored.
      set => _userPreferencesService.PutString(PromotionImageKey, value.ResourceName);
    }
  }
}
