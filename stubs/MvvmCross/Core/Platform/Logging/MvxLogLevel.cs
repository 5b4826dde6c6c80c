// Stand-in for MvvmCross.Platform.Logging (imported by the code, none of its members used)
namespace MvvmCross.Platform.Logging
{
    public enum MvxLogLevel
    {
        Trace,
        Warn,
        Error
    }
}
