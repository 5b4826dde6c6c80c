/*
 * Holds the name of an image resource for views to load.
 */
namespace ObriVex.Core
{
	public class ImageResource
	{
		public ImageResource()
		{
		}

		public string ResourceName { get; set; }
	}
}
