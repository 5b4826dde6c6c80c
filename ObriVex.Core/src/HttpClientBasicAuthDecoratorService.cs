/*
 * Sets a Basic authorization header with the configured credentials on the given HttpClient's
 * default headers, so every later request through that client carries it, and returns the same
 * client instance.
 */
using System.Net.Http;
using System.Net.Http.Headers;

namespace ObriVex.Core
{
	public class HttpClientBasicAuthDecoratorService : IHttpClientDecoratorService
	{
		private readonly IConfigurationService _configurationService;

		public HttpClientBasicAuthDecoratorService (IConfigurationService configurationService)
		{
			_configurationService = configurationService;
		}

		public HttpClient Decorate (HttpClient httpClient)
		{
			httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", _configurationService.BasicAuthCredentials);
			return httpClient;
		}
	}
}
