/*
 * Logging contract with a runtime on/off switch and format-style messages.
 */
namespace QuasaDex.Misc.Core.Logging
{
    public interface IQuasaDexLoggingService
    {
        bool LoggingEnabled { get; set; }

        void Log(string tag, string message, params object[] args);
    }
}
