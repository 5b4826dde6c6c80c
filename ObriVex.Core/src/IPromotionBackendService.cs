/*
 * Fetches the promotion image from the backend, authorized by a Token.
 */
using System.Net.Http;
using System.Net.Http.Headers;
using Newtonsoft.Json;
using QuasaDex.Network.Core;
using System.Threading.Tasks;

namespace ObriVex.Core
{
	public interface IPromotionBackendService
	{
		Task<ImageResource> GetPromotionImage(Token token);
	}
}
