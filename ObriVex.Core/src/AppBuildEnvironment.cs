/*
 * Lists the three deployment environments a build can be configured for.
 */
namespace ObriVex.Core
{
	public enum AppBuildEnvironment
	{
		Staging,
		Test,
		Production
	}
}
