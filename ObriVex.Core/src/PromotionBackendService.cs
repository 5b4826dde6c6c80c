/*
 * Fetches the promotion image address from the backend using a session token. A successful
 * response body is read as plain text and wrapped as the image resource name. Failures map to two
 * exception types. Status 500 and 503 mean the service is unavailable without reading the body.
 * Any other failure parses the body as a backend error and uses its error code to choose the
 * exception.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace ObriVex.Core
{
  public class PromotionBackendService : AbstractBackendService, IPromotionBackendService
  {
    private readonly IBackendUrlService _backendUrlService;
    private readonly IBackendService _backendService;

    public PromotionBackendService(IBackendUrlService backendUrlService, IBackendService backendService)
    {
      _backendUrlService = backendUrlService;
      _backendService = backendService;
    }

    public async Task<ImageResource> GetPromotionImage(Token token)
    {
      var url = _backendUrlService.GetPromotionImageUrl();
      
      var request = await _backendService.GetAsync(url, token);
      if (!request.IsSuccessStatusCode)
      {
        // Status 500 and 503 are handled before the body is parsed, because their body may not
        // hold a backend error object.
        switch (request.StatusCode)
        {
          case HttpStatusCode.InternalServerError:
          case HttpStatusCode.ServiceUnavailable:
            throw new ServiceNotAvailableException();
          default:
            var errorResponse = await request.Content.FromJsonToObject<BackendResponseError>();
            // Called before ErrorCode is read from the parsed error object.
            ThrowIfErrorIsNull(errorResponse);
            // The backend error codes InvalidRequest and InternalError are treated like an outage;
            // every other code becomes an unexpected backend exception.
            switch (errorResponse.ErrorCode)
            {
              case ErrorCode.InvalidRequest:
              case ErrorCode.InternalError:
                throw new ServiceNotAvailableException();
              default:
                throw new UnexpectedBackendException();
            }
        }
      }

      // The whole response body, as a raw string, becomes the resource name.
      var promotionImageUrl = await request.Content.ReadAsStringAsync().ConfigureAwait(false);
      return new ImageResource
      {
        ResourceName = promotionImageUrl
      };
    }
  }
}
