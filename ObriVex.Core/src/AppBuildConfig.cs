/*
 * Lists the two build configurations, development and release.
 */
namespace ObriVex.Core
{
	public enum AppBuildConfig
	{
		Develop,
		Release
	}
}
