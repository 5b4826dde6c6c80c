/*
 * Promotion service with an Initialize step and an async image fetch.
 */
using System.Net.Http;
using System.Threading.Tasks;

namespace ObriVex.Core
{
	public interface IPromotionProcessService
	{
		void Initialize ();

		Task<ImageResource> GetPromotionImage ();
	}
}
