/*
 * Holds a force-update-screen flag, same name as one in IUserPreferencesService.
 */
namespace ObriVex.Core
{
	public interface ITempPreferencesService
	{
		bool HasShownForceUpdateScreen { get; set; }
	}
}
