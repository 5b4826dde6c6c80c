/*
 * Launches the app; a deep link is optional and defaults to null.
 */
namespace ObriVex.Core
{
	public interface INMAppLaunchService
	{
		void LaunchApp (NMDeepLink deepLink = null);
	}
}
