// Stand-in for MvvmCross.Platform.IoC.MvxSimpleIoCContainer: singletons (eager/lazy), per-resolve types,
// open generics, constructor injection and callbacks on registration
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using MvvmCross.Platform.Exceptions;

namespace MvvmCross.Platform.IoC
{
    public class MvxSimpleIoCContainer
    {
        static readonly object StaticLock = new object();
        static MvxSimpleIoCContainer _instance;

        public static MvxSimpleIoCContainer Instance
        {
            get { lock (StaticLock) return _instance ??= new MvxSimpleIoCContainer(); }
        }

        // Starts over with an empty container.
        public static MvxSimpleIoCContainer Initialize()
        {
            // MvvmCross's Initialize keeps and returns an existing instance instead of replacing
            // it.
            lock (StaticLock) return _instance = new MvxSimpleIoCContainer();
        }

        readonly object _lock = new object();
        readonly Dictionary<Type, Func<object>> _resolvers = new Dictionary<Type, Func<object>>();
        readonly Dictionary<Type, Type> _openGenerics = new Dictionary<Type, Type>();
        readonly Dictionary<Type, List<Action>> _waiting = new Dictionary<Type, List<Action>>();

        public bool CanResolve(Type type)
        {
            lock (_lock)
                return _resolvers.ContainsKey(type)
                    || (type.IsConstructedGenericType && _openGenerics.ContainsKey(type.GetGenericTypeDefinition()));
        }

        public bool TryResolve(Type type, out object resolved)
        {
            Func<object> resolver;
            Type open = null;
            lock (_lock)
            {
                if (!_resolvers.TryGetValue(type, out resolver) && type.IsConstructedGenericType)
                    _openGenerics.TryGetValue(type.GetGenericTypeDefinition(), out open);
            }
            if (resolver != null)
                resolved = resolver();
            else if (open != null)
                resolved = IocConstruct(open.MakeGenericType(type.GenericTypeArguments));
            else
                resolved = null;
            return resolver != null || open != null;
        }

        public object Resolve(Type type)
        {
            if (TryResolve(type, out var resolved))
                return resolved;
            // A plain MvxException is thrown here, where MvvmCross throws its subclass
            // MvxIoCResolveException.
            throw new MvxException("Failed to resolve type " + type.FullName);
        }

        public void RegisterSingleton(Type type, object instance) => Register(type, () => instance);

        // Built on first resolve, then shared; a failed construction is retried on the next resolve.
        public void RegisterSingleton(Type type, Func<object> constructor)
        {
            object instance = null;
            var built = false;
            var building = false;
            var gate = new object();
            Register(type, () =>
            {
                lock (gate)
                {
                    if (built)
                        return instance;
                    if (building)
                        throw new MvxException("Circular dependency while constructing " + type.FullName);
                    building = true;
                    try
                    {
                        instance = constructor();
                        built = true;
                        return instance;
                    }
                    finally
                    {
                        building = false;
                    }
                }
            });
        }

        public void RegisterType(Type type, Type implementation)
        {
            if (!type.IsGenericTypeDefinition)
            {
                Register(type, () => IocConstruct(implementation));
                return;
            }
            lock (_lock)
                _openGenerics[type] = implementation;
        }

        public void RegisterType(Type type, Func<object> constructor) => Register(type, constructor);

        void Register(Type type, Func<object> resolver)
        {
            List<Action> waiting;
            lock (_lock)
            {
                _resolvers[type] = resolver;
                if (_waiting.TryGetValue(type, out waiting))
                    _waiting.Remove(type);
            }
            if (waiting != null)
                foreach (var action in waiting)
                    action();
        }

        // Runs now when the type is registered, otherwise once it gets registered.
        public void CallbackWhenRegistered(Type type, Action action)
        {
            lock (_lock)
            {
                if (!CanResolve(type))
                {
                    if (!_waiting.TryGetValue(type, out var list))
                        _waiting[type] = list = new List<Action>();
                    list.Add(action);
                    return;
                }
            }
            action();
        }

        // Uses the public constructor with most parameters whose parameters can all be resolved (or have defaults).
        public object IocConstruct(Type type)
        {
            // Here a constructor with any parameter that cannot be resolved is passed over for a
            // smaller one; MvvmCross takes only the constructor with most parameters and throws if
            // a required parameter cannot be resolved.
            foreach (var ctor in type.GetConstructors().OrderByDescending(c => c.GetParameters().Length))
            {
                var parameters = ctor.GetParameters();
                if (!parameters.All(p => CanResolve(p.ParameterType) || p.HasDefaultValue))
                    continue;
                var args = parameters.Select(p => CanResolve(p.ParameterType) ? Resolve(p.ParameterType) : p.DefaultValue).ToArray();
                try
                {
                    return ctor.Invoke(args);
                }
                catch (TargetInvocationException e) when (e.InnerException != null)
                {
                    ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                }
            }
            var missing = type.GetConstructors().SelectMany(c => c.GetParameters())
                .Where(p => !CanResolve(p.ParameterType) && !p.HasDefaultValue).Select(p => p.ParameterType.Name).Distinct();
            throw new MvxException("Failed to construct " + type.FullName + ", cannot resolve: " + string.Join(", ", missing));
        }
    }
}
