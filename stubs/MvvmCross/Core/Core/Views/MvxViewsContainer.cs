// Stand-in for MvvmCross.Core.Views.IMvxViewsContainer / MvxViewsContainer: which view type shows which view model type
using System;
using System.Collections.Generic;

namespace MvvmCross.Core.Views
{
    public interface IMvxViewsContainer
    {
        void Add(Type viewModelType, Type viewType);
        Type GetViewType(Type viewModelType);
    }

    public class MvxViewsContainer : IMvxViewsContainer
    {
        readonly Dictionary<Type, Type> _views = new Dictionary<Type, Type>();

        public virtual void Add(Type viewModelType, Type viewType)
        {
            lock (_views)
                _views[viewModelType] = viewType;
        }

        // Null when no view is known for the view model.
        public virtual Type GetViewType(Type viewModelType)
        {
            lock (_views)
                return viewModelType != null && _views.TryGetValue(viewModelType, out var viewType) ? viewType : null;
        }
    }
}
