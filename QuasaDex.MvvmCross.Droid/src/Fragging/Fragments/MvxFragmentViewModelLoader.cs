using Android.OS;
using MvvmCross.Core.ViewModels;
using MvvmCross.Droid.Views;
using MvvmCross.Platform;

namespace QuasaDex.MvvmCross.Droid.Fragging.Fragments
{
    /// <summary>
    /// Finds the view model of a fragment that owns it: the instance cached while the fragment was
    /// recreated, otherwise a new one built from the request NMSupportFragmentViewLoader put into its
    /// arguments.
    /// </summary>
    internal static class MvxFragmentViewModelLoader
    {
        private const string ViewModelRequestKey = "__mvxViewModelRequest";

        public static IMvxViewModel Load(object fragment, Bundle arguments)
        {
            var viewModelType = fragment.GetType().FindAssociatedViewModelType();
            if (viewModelType != null)
            {
                var cached = Mvx.Resolve<IMvxMultipleViewModelCache>().GetAndClear(viewModelType, "singleInstanceCache");
                if (cached != null)
                    return cached;
            }

            var serializedRequest = arguments?.GetString(ViewModelRequestKey);
            var request = serializedRequest != null
                ? Mvx.Resolve<IMvxNavigationSerializer>().Serializer.DeserializeObject<MvxViewModelRequest>(serializedRequest)
                : new MvxViewModelRequest(viewModelType, null, null, null);

            return Mvx.Resolve<IMvxViewModelLoader>().LoadViewModel(request, null);
        }
    }
}
