/*
 * Calls the top reward backend: redeeming a reward for a transaction id, requesting a checkout
 * URL, and querying a product count. Only the redeem call uses the session token. The checkout
 * call takes optional credentials embedded in its URL and sends them as separate username and
 * password after stripping them from the URL. Each call maps its HTTP status to a result or to an
 * exception type.
 */
using Newtonsoft.Json;
using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using System.Text.RegularExpressions;

namespace ObriVex.Core
{
  public class TopRewardBackendService : ITopRewardBackendService
  {
    private static String BasicAuthenticationRegex = @"(?<=[(http)(https)]://)(.*):(.*)(?=@)";
    
    /// <summary>
    /// The backend's HTTP 422 response means the reward is out of stock.
    /// </summary>
    private const int StatusCodeOutOfStock = 422;
    private readonly IBackendUrlService _backendUrlService;
    private readonly IBackendService _backendService;

    public TopRewardBackendService(IBackendUrlService backendUrlService, IBackendService backendService)
    {
      _backendUrlService = backendUrlService;
      _backendService = backendService;
    }
    
    public async Task<string> GetTransactionId(Token token, string rewardName)
    {
      // Posts an empty JSON body with the session token; the reward name goes into the URL only.
      var request = await _backendService
        .PostJsonStringAsync(_backendUrlService.GetTopRewardRedeemUrl(rewardName), "", token);
      // 200 returns the raw body as the transaction id, 403 means the redemption limit is reached,
      // 422 means out of stock, and any other status is a generic top reward error.
      switch (request.StatusCode)
      {
        case HttpStatusCode.OK:
          return await request.Content.ReadAsStringAsync().ConfigureAwait(false);
        case HttpStatusCode.Forbidden:
          throw new TopRewardLimitReachedException();
        case (HttpStatusCode)StatusCodeOutOfStock:
          throw new TopRewardOutOfStockException();
        default:
          throw new TopRewardException();
      }
    }


    public async Task<TopRewardTransactionResponse> GetRewardCheckoutUrl(string transactionId, string customerId, string customerEmail, string rewardName)
    {
      // The transaction lists a single product, the reward name.
      var topRewardTransaction = new TopRewardTransaction
      {
        TransactionId = transactionId,
        User = new TopRewardUser
        {
          Id = customerId,
          Email = customerEmail
        },
        Products = new System.Collections.Generic.List<string> { rewardName }
      };
      var objectAsString = await topRewardTransaction.ToJson().ConfigureAwait(false);

      var url = _backendUrlService.GetTopRewardCheckoutUrl();
      // Both stay null when the URL holds no credentials, and null values are passed on to the
      // post.
      String username = null, password = null;
      Regex regex = new Regex(BasicAuthenticationRegex);
      Match match = regex.Match(url.AbsoluteUri);
      // Group 0 is the whole matched "user:password" text, while groups 1 and 2 are its parts.
      if (match.Success && match.Groups.Count == 3)
      {
        var credentials = match.Groups[0].Value;
        username = match.Groups[1].Value;
        password = match.Groups[2].Value;
        url = new Uri(url.AbsoluteUri.Replace(credentials + "@", ""));
      }

      // No session token is sent here; only the credentials taken from the URL, if any, are
      // passed.
      var request = await _backendService.PostJsonStringAsync(url, objectAsString, null, username, password)
        .ConfigureAwait(false);
      switch (request.StatusCode)
      {
        case HttpStatusCode.OK:
          return await request.Content.FromJsonToObject<TopRewardTransactionResponse>();
        case HttpStatusCode.InternalServerError:
        case HttpStatusCode.ServiceUnavailable:
          throw new ServiceNotAvailableException();
        default:
          throw new UnexpectedBackendException();
      }
    }

    public async Task<TopRewardProductCountResponse> GetTopRewardProductCount(string product)
    {
      var topRewardProductCount = new TopRewardProductCount
      {
        Product = product
      };
      var objectAsString = await topRewardProductCount.ToJson().ConfigureAwait(false);
      
      // Sent without a session token or credentials.
      var request = await _backendService
        .PostJsonStringAsync(_backendUrlService.GetTopRewardProductCount(), objectAsString);
      
      switch (request.StatusCode)
      {
        case HttpStatusCode.OK:
          return await request.Content.FromJsonToObject<TopRewardProductCountResponse>();
        case HttpStatusCode.InternalServerError:
        case HttpStatusCode.ServiceUnavailable:
          throw new ServiceNotAvailableException();
        default:
          throw new UnexpectedBackendException();
      }
    }
  }

  public class TopRewardTransaction : LUModel
  {
    [JsonProperty(PropertyName = "transaction")]
    public string TransactionId { get; set; }
    [JsonProperty(PropertyName = "user")]
    public TopRewardUser User { get; set; }
    [JsonProperty(PropertyName = "products")]
    public System.Collections.Generic.IList<string> Products { get; set; }
  }

  public class TopRewardUser
  {
    [JsonProperty(PropertyName = "id")]
    public string Id { get; set; }
    [JsonProperty(PropertyName = "email")]
    public string Email { get; set; }
  }

  public class TopRewardTransactionResponse
  {
    public bool Success { get; set; }
    public Uri Url { get; set; }
  }
}
