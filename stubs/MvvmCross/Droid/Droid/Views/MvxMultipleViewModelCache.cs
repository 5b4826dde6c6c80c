// Stand-in for MvvmCross.Droid.Views.IMvxMultipleViewModelCache / MvxMultipleViewModelCache: view models kept by type and
// tag while their view is recreated
using System;
using System.Collections.Generic;
using MvvmCross.Core.ViewModels;

namespace MvvmCross.Droid.Views
{
    /// <summary>
    /// Keeps one view model per exact runtime type and tag: a later Cache for the same key replaces
    /// it, and GetAndClear hands it out once.
    /// </summary>
    public interface IMvxMultipleViewModelCache
    {
        void Cache(IMvxViewModel toCache, string viewModelTag = "singleInstanceCache");
        IMvxViewModel GetAndClear(Type viewModelType, string viewModelTag = "singleInstanceCache");
    }

    public class MvxMultipleViewModelCache : IMvxMultipleViewModelCache
    {
        readonly Dictionary<(Type, string), IMvxViewModel> _cache = new Dictionary<(Type, string), IMvxViewModel>();

        public void Cache(IMvxViewModel toCache, string viewModelTag = "singleInstanceCache")
        {
            if (toCache == null)
                return;
            lock (_cache)
                _cache[(toCache.GetType(), viewModelTag)] = toCache;
        }

        // Null when nothing is cached for the type and tag.
        public IMvxViewModel GetAndClear(Type viewModelType, string viewModelTag = "singleInstanceCache")
        {
            lock (_cache)
            {
                if (!_cache.TryGetValue((viewModelType, viewModelTag), out var viewModel))
                    return null;
                _cache.Remove((viewModelType, viewModelTag));
                return viewModel;
            }
        }
    }
}
