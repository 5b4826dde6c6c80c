/*
 * Runs the top reward flows. To check out, it loads the customer, redeems the reward for a
 * transaction id under a session token, and then requests a checkout URL for that transaction with
 * the customer's id and email. Any response whose Success flag is false becomes an unexpected
 * backend exception.
 */
using System;
using System.Threading.Tasks;

namespace ObriVex.Core
{
  public class TopRewardProcessService : ITopRewardProcessService
  {
    private readonly ITopRewardBackendService _backendService;
    private readonly ICustomerProcessService _customerProcessService;
    private readonly ISessionProcessService _sessionProcessService;

    public TopRewardProcessService(ITopRewardBackendService backendService,
      ICustomerProcessService customerProcessService,
      ISessionProcessService sessionProcessService)
    {
      _backendService = backendService;
      _customerProcessService = customerProcessService;
      _sessionProcessService = sessionProcessService;
    }

    public async Task<Uri> GetRewardCheckoutUrl(Reward reward)
    {
      // The customer is loaded first, so if this fails, no transaction is requested.
      var customer = await _customerProcessService.FetchCustomerData().ConfigureAwait(false);
      // The session service supplies the token; the reward's name key is the product sent in both
      // calls.
      var transactionId = await _sessionProcessService.InvokeWithSessionToken<string>((token) => _backendService.GetTransactionId(token, reward.NameKey)).ConfigureAwait(false);
      var response = await _backendService.GetRewardCheckoutUrl(transactionId, customer.Id, customer.Email, reward.NameKey).ConfigureAwait(false);
      // A response that arrives with Success false still counts as a failure.
      if (response.Success)
      {
        return response.Url;
      }
      throw new UnexpectedBackendException();
    }

    public async Task<int> GetTopRewardProductCount(string rewardName)
    {
      // No session token is involved; the backend service posts the product name without one.
      var response = await _backendService.GetTopRewardProductCount(rewardName);
      if (response.Success)
      {
        return response.Count;
      }
      throw new UnexpectedBackendException();
    }
  }
}
