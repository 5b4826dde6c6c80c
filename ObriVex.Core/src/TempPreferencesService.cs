/*
 * In-memory flag holder; the value lasts only as long as this instance.
 */
namespace ObriVex.Core
{
	public class TempPreferencesService : ITempPreferencesService
	{
		public TempPreferencesService()
		{
		}
		public bool HasShownForceUpdateScreen { get; set; }
	}
}
