/*
 * Takes an HttpClient and returns the client to use after decoration.
 */
using System.Net.Http;

namespace ObriVex.Core
{
	public interface IHttpClientDecoratorService
	{
		HttpClient Decorate (HttpClient httpClient);
	}
}
