// Stand-in for MvvmCross.Droid.Views.MvxAndroidViewsContainer: turns a view model request into the intent starting its
// activity, and loads the view model an activity was started for
using System;
using System.Linq;
using System.Reflection;
using Android.Content;
using MvvmCross.Core.ViewModels;
using MvvmCross.Core.Views;
using MvvmCross.Platform;
using MvvmCross.Platform.Exceptions;
using MvvmCross.Platform.IoC;

namespace MvvmCross.Droid.Views
{
    public interface IMvxAndroidViewModelRequestTranslator
    {
        Intent GetIntentFor(MvxViewModelRequest request);
    }

    public interface IMvxAndroidViewModelLoader
    {
        IMvxViewModel Load(Intent intent, Type viewModelTypeHint);
    }

    public class MvxAndroidViewsContainer : MvxViewsContainer, IMvxAndroidViewModelRequestTranslator, IMvxAndroidViewModelLoader
    {
        public const string ExtrasKey = "MvxLaunchData";
        readonly Context _applicationContext;

        public MvxAndroidViewsContainer(Context applicationContext)
        {
            _applicationContext = applicationContext;
        }

        public virtual Intent GetIntentFor(MvxViewModelRequest request)
        {
            var viewType = GetViewType(request.ViewModelType);
            if (viewType == null)
                throw new MvxException("View Type not found for " + request.ViewModelType);
            var intent = new Intent(_applicationContext, viewType);
            intent.PutExtra(ExtrasKey, Mvx.Resolve<IMvxNavigationSerializer>().Serializer.SerializeObject(request));
            AdjustIntentForPresentation(intent, request);
            return intent;
        }

        protected virtual void AdjustIntentForPresentation(Intent intent, MvxViewModelRequest request)
        {
            intent.AddFlags(ActivityFlags.NewTask);
        }

        // An activity started without a request (e.g. by the launcher) gets its own view model type.
        public virtual IMvxViewModel Load(Intent intent, Type viewModelTypeHint)
        {
            var extra = intent?.GetStringExtra(ExtrasKey);
            var request = extra != null
                ? Mvx.Resolve<IMvxNavigationSerializer>().Serializer.DeserializeObject<MvxViewModelRequest>(extra)
                : new MvxViewModelRequest(viewModelTypeHint, null, null, null);
            if (request.ViewModelType == null)
                return null;
            return Mvx.Resolve<IMvxViewModelLoader>().LoadViewModel(request, null);
        }

        // Adds each creatable view of the assemblies under the view model type its ViewModel property names.
        public void AddAll(params Assembly[] viewAssemblies)
        {
            foreach (var viewType in viewAssemblies.SelectMany(a => a.CreatableTypes().Inherits<IMvxView>()).OrderBy(t => t.FullName))
            {
                var viewModelType = viewType.FindAssociatedViewModelType();
                if (viewModelType != null)
                    Add(viewModelType, viewType);
            }
        }
    }

    public static class MvxViewTypeExtensions
    {
        // The type of the most derived ViewModel property of a view, when it is a concrete view model type.
        public static Type FindAssociatedViewModelType(this Type viewType)
        {
            for (var type = viewType; type != null; type = type.BaseType)
            {
                var property = type.GetProperty("ViewModel", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                if (property != null && typeof(IMvxViewModel).IsAssignableFrom(property.PropertyType))
                    return property.PropertyType.IsInterface || property.PropertyType.IsAbstract ? null : property.PropertyType;
            }
            return null;
        }
    }
}
