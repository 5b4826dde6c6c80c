// Stand-in for MvvmCross.Platform.Plugins.IMvxPluginManager / MvxPluginManager: loads plugin loaders and their
// platform adaption `{namespace of the loader}.{PlatformSuffix}.Plugin`, each once
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using MvvmCross.Platform.Exceptions;

namespace MvvmCross.Platform.Plugins
{
    public interface IMvxPluginManager
    {
        void EnsurePluginLoaded<TLoader>() where TLoader : IMvxPluginLoader;
        void EnsurePlatformAdaptionLoaded<TLoader>() where TLoader : IMvxPluginLoader;
    }

    public class MvxPluginManager : IMvxPluginManager
    {
        readonly HashSet<Type> _loaders = new HashSet<Type>();
        readonly HashSet<Type> _adaptions = new HashSet<Type>();

        public MvxPluginManager(string platformSuffix = "Droid")
        {
            PlatformSuffix = platformSuffix;
        }

        public string PlatformSuffix { get; }

        public virtual void EnsurePluginLoaded<TLoader>() where TLoader : IMvxPluginLoader
        {
            lock (_loaders)
                if (!_loaders.Add(typeof(TLoader)))
                    return;
            // The loaders keep their shared instance in a static Instance field.
            var field = typeof(TLoader).GetField("Instance", BindingFlags.Public | BindingFlags.Static);
            // A loader without a public static Instance, or with a null one, is created through
            // Activator here; the MvvmCross plugin manager traces that it will not autoload it and
            // loads nothing.
            var loader = (IMvxPluginLoader)(field?.GetValue(null) ?? Activator.CreateInstance(typeof(TLoader)));
            loader.EnsureLoaded();
        }

        public virtual void EnsurePlatformAdaptionLoaded<TLoader>() where TLoader : IMvxPluginLoader
        {
            lock (_adaptions)
                if (!_adaptions.Add(typeof(TLoader)))
                    return;
            var ns = typeof(TLoader).Namespace + "." + PlatformSuffix;
            var type = FindType(ns + ".Plugin", ns);
            if (type == null)
            {
                lock (_adaptions)
                    _adaptions.Remove(typeof(TLoader));
                throw new MvxException("Could not find plugin adaption " + ns + ".Plugin");
            }
            ((IMvxPlugin)Activator.CreateInstance(type)).Load();
        }

        // Searches the loaded assemblies, then loads assemblies named after the namespace or one of its parents
        // (QuasaDex.Notifications.Droid, QuasaDex.Droid, ...).
        static Type FindType(string fullName, string ns)
        {
            var type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(fullName)).FirstOrDefault(t => t != null);
            var suffix = ns.Substring(ns.LastIndexOf('.'));
            for (var prefix = ns.Substring(0, ns.Length - suffix.Length); type == null && prefix.Length > 0;
                prefix = prefix.Contains('.') ? prefix.Substring(0, prefix.LastIndexOf('.')) : "")
            {
                try
                {
                    type = Assembly.Load(prefix + suffix).GetType(fullName);
                }
                catch (Exception e) when (e is System.IO.FileNotFoundException || e is System.IO.FileLoadException || e is BadImageFormatException)
                {
                }
            }
            return type;
        }
    }
}
