// Stand-in for MvvmCross.Platform.Platform.MvxTrace / IMvxTrace / MvxTraceLevel: trace sink, the registered IMvxTrace or Debug output
using System;
using System.Diagnostics;
using MvvmCross.Platform.IoC;

namespace MvvmCross.Platform.Platform
{
    public enum MvxTraceLevel
    {
        Diagnostic,
        Warning,
        Error
    }

    public interface IMvxTrace
    {
        void Trace(MvxTraceLevel level, string tag, Func<string> message);
        void Trace(MvxTraceLevel level, string tag, string message);
        void Trace(MvxTraceLevel level, string tag, string message, params object[] args);
    }

    public static class MvxTrace
    {
        const string Tag = "mvx";

        public static void Trace(string format, params object[] args) => Trace(MvxTraceLevel.Diagnostic, format, args);
        public static void Warning(string format, params object[] args) => Trace(MvxTraceLevel.Warning, format, args);
        public static void Error(string format, params object[] args) => Trace(MvxTraceLevel.Error, format, args);

        public static void Trace(MvxTraceLevel level, string format, params object[] args)
        {
            if (MvxSimpleIoCContainer.Instance.TryResolve(typeof(IMvxTrace), out var trace))
            {
                ((IMvxTrace)trace).Trace(level, Tag, format, args ?? new object[0]);
                return;
            }
            // A message without args is printed as it is (it may hold braces).
            var text = args == null || args.Length == 0 ? format : string.Format(format, args);
            Debug.WriteLine("{0}: {1}: {2}", Tag, level, text);
        }
    }
}
