/*
 * Reports fixed build settings to shared code: always the develop configuration and the staging
 * environment, whatever the runtime state.
 */
using ObriVex.Core;

namespace ObriVex.UI.Droid
{
	public class ConfigurationService : AbstractConfigurationService
	{
		public ConfigurationService()
		{
		}

		public override AppBuildConfig BuildConfig
		{
			get
			{
				return AppBuildConfig.Develop;
			}
		}

		public override AppBuildEnvironment BuildEnvironment
		{
			get
			{
				return AppBuildEnvironment.Staging;
			}
		}
	}
}
