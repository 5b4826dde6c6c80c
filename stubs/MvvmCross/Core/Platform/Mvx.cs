// Stand-in for MvvmCross.Platform.Mvx: static entry to the IoC container and the trace
using System;
using MvvmCross.Platform.IoC;
using MvvmCross.Platform.Platform;

namespace MvvmCross.Platform
{
    public static class Mvx
    {
        static MvxSimpleIoCContainer Ioc => MvxSimpleIoCContainer.Instance;

        public static T Resolve<T>() => (T)Ioc.Resolve(typeof(T));
        public static object Resolve(Type type) => Ioc.Resolve(type);

        public static bool TryResolve<T>(out T resolved)
        {
            var ok = Ioc.TryResolve(typeof(T), out var obj);
            resolved = ok ? (T)obj : default(T);
            return ok;
        }

        public static bool CanResolve<T>() => Ioc.CanResolve(typeof(T));
        public static bool CanResolve(Type type) => Ioc.CanResolve(type);

        public static void RegisterSingleton<TInterface>(TInterface instance) => Ioc.RegisterSingleton(typeof(TInterface), instance);
        public static void RegisterSingleton<TInterface>(Func<TInterface> constructor) => Ioc.RegisterSingleton(typeof(TInterface), () => constructor());
        public static void RegisterSingleton(Type type, object instance) => Ioc.RegisterSingleton(type, instance);

        public static void ConstructAndRegisterSingleton<TInterface, TType>() where TType : TInterface
            => Ioc.RegisterSingleton(typeof(TInterface), Ioc.IocConstruct(typeof(TType)));

        public static void LazyConstructAndRegisterSingleton<TInterface, TType>() where TType : TInterface
            => Ioc.RegisterSingleton(typeof(TInterface), () => Ioc.IocConstruct(typeof(TType)));

        public static void LazyConstructAndRegisterSingleton<TInterface>(Func<TInterface> constructor)
            => Ioc.RegisterSingleton(typeof(TInterface), () => constructor());

        public static void RegisterType<TInterface, TType>() where TType : TInterface => Ioc.RegisterType(typeof(TInterface), typeof(TType));
        public static void RegisterType<TInterface>(Func<TInterface> constructor) => Ioc.RegisterType(typeof(TInterface), () => constructor());
        public static void RegisterType(Type type, Type implementation) => Ioc.RegisterType(type, implementation);

        public static void CallbackWhenRegistered<T>(Action<T> action) => Ioc.CallbackWhenRegistered(typeof(T), () => action(Resolve<T>()));

        public static object IocConstruct(Type type) => Ioc.IocConstruct(type);
        public static T IocConstruct<T>() => (T)Ioc.IocConstruct(typeof(T));

        public static void Trace(string format, params object[] args) => MvxTrace.Trace(MvxTraceLevel.Diagnostic, format, args);
        public static void Warning(string format, params object[] args) => MvxTrace.Trace(MvxTraceLevel.Warning, format, args);
        public static void Error(string format, params object[] args) => MvxTrace.Trace(MvxTraceLevel.Error, format, args);
    }
}
