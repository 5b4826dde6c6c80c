using Android.OS;
using MvvmCross.Core.ViewModels;
using MvvmCross.Core.Views;
using MvvmCross.Droid.Platform;
using MvvmCross.Droid.Shared.Fragments;
using MvvmCross.Droid.Views;
using MvvmCross.Platform;
using MvvmCross.Platform.Platform;

namespace QuasaDex.MvvmCross.Droid
{
    public static class NMIMvxFragmentViewExtensionMethods
    {
        /// <summary>
        /// Writes the view model's save state into the Android bundle and caches the view model
        /// instance for reuse when the view is recreated.
        /// </summary>
        public static void HandleSaveInstanceStateCalled(this IMvxFragmentView view, Bundle outState)
        {
            // Build a bundle of all current viewmodel parameters.
            IMvxBundle saveStateBundle = view.CreateSaveStateBundle();
            if (saveStateBundle != null)
            {
                // Don't write any save-state chunk with unknown syntax into Android's bundle format.
                IMvxSavedStateConverter saveStateConverter;
                // Without a converter, state is not written into the bundle, but the view model is
                // still cached below.
                if (!Mvx.TryResolve<IMvxSavedStateConverter>(out saveStateConverter))
                {
                    MvxTrace.Warning("Saved state converter not available - saving state will be hard");
                }
                else
                {
                    saveStateConverter.Write(outState, saveStateBundle);
                }
            }

            // Put the current view model into the single-instance cache, so that when the view is recreated, it can be reused.
            var multipleViewModels = Mvx.Resolve<IMvxMultipleViewModelCache>();
            // The key must match the one NMSupportDialogFragment clears in OnStart.
            multipleViewModels.Cache(view.ViewModel, "singleInstanceCache");
        }
    }
}
