/*
 * Static logging entry point. It resolves IQuasaDexLoggingService from Mvx on the first Log call
 * and caches it, so a service registered later is not picked up.
 */
using MvvmCross.Platform;

namespace QuasaDex.Misc.Core.Logging
{
    public static class NMLog
    {
        static IQuasaDexLoggingService _logService;

        static IQuasaDexLoggingService LogService
        {
            get
            {
                if (_logService == null)
                {
                  _logService = Mvx.Resolve<IQuasaDexLoggingService>();
                }

                return _logService;
            }
        }

        public static void Log(string tag, string message, params object[] args)
        {
            LogService.Log(tag, message, args);
        }
    }
}
