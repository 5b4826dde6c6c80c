/*
 * Holds the current promotion image as a settable property.
 */
namespace ObriVex.Core
{
	public interface IPromotionDataService
	{
		ImageResource PromotionImage { get; set; }
	}
}
