/*
 * Implementation of the snowflake check that always returns false and depends on no other service.
 */
namespace ObriVex.Core
{
    using MvvmCross.Platform;

    using QuasaDex.Misc.Core;
    using QuasaDex.Misc.Core.Device;
    using QuasaDex.Misc.Core.Url;

    public class SnowFlakeService : ISnowFlakeService
    {
        public SnowFlakeService()
        {
        }

        public bool ShouldShowSnowFlakes()
        {
            return false;
        }
    }
}
