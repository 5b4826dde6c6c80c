/*
 * Writes to Mvx.Trace only while LoggingEnabled is true, which it is not by default. The message
 * is a string.Format pattern filled from args.
 */
using MvvmCross.Platform;

namespace QuasaDex.Misc.Core.Logging
{
    public class QuasaDexLoggingService : IQuasaDexLoggingService
    {
        public QuasaDexLoggingService()
        {
        }

        public bool LoggingEnabled { get; set; }

        public void Log(string tag, string message, params object[] args)
        {
            if (LoggingEnabled)
            {
                Mvx.Trace("[QuasaDex.{0}: {1}", tag, string.Format(message, args));
            }
        }
    }
}
