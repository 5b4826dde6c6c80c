// Stand-in for Java.Lang of Mono.Android: the Java-side base types the app's code uses.
using System;
using Android.Runtime;

namespace Java.Lang
{
    public class Object : IJavaObject, IDisposable
    {
        public Object()
        {
        }

        public Object(IntPtr handle, JniHandleOwnership transfer)
        {
            Handle = handle;
        }

        public IntPtr Handle { get; }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases nothing in this stub, unlike Mono.Android, where disposing drops the object's
        /// reference to its Java peer.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
        }
    }

    public interface ICharSequence : IJavaObject
    {
    }

    public class String : Object, ICharSequence
    {
        readonly string _value;

        public String(string value)
        {
            _value = value;
        }

        public override string ToString() => _value;
    }

    public class Exception : System.Exception
    {
        public Exception()
        {
        }

        public Exception(string message) : base(message)
        {
        }

        public Exception(string message, System.Exception cause) : base(message, cause)
        {
        }
    }

    public class ClassLoader : Object
    {
    }

    public static class JavaSystem
    {
        public static void Exit(int status) => Environment.Exit(status);

        public static long CurrentTimeMillis() => DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
    }

    public static class Math
    {
        public static double Cos(double a) => System.Math.Cos(a);

        public static double Sin(double a) => System.Math.Sin(a);

        public static float Abs(float a) => System.Math.Abs(a);
    }
}
