// Stand-in for MvvmCross.Platform.IoC.MvxTypeExtensions: type filters over an assembly
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace MvvmCross.Platform.IoC
{
    public static class MvxTypeExtensions
    {
        public static IEnumerable<Type> CreatableTypes(this Assembly assembly)
        {
            Type[] types;
            try
            {
                types = assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                types = e.Types.Where(t => t != null).ToArray();
            }
            return types.Where(t => t.IsClass && !t.IsAbstract && !t.ContainsGenericParameters && t.GetConstructors().Length > 0);
        }

        public static IEnumerable<Type> Inherits<TBase>(this IEnumerable<Type> types) => types.Where(t => typeof(TBase).IsAssignableFrom(t));

        public static IEnumerable<Type> WithAttribute<TAttribute>(this IEnumerable<Type> types) where TAttribute : Attribute
            => types.Where(t => t.GetCustomAttributes(typeof(TAttribute), true).Length > 0);
    }
}
