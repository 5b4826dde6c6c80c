/*
 * Syncs push settings in a void call with no arguments.
 */
namespace ObriVex.Core
{
	public interface IPushSettingsSyncService
	{
		void SyncPushSettings();
	}
}
