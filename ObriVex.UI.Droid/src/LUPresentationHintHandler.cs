using Android.App;
using Android.Content;
using MvvmCross.Core.ViewModels;
using ObriVex.Core;

namespace ObriVex.UI.Droid
{
    // How an activity of the app applies the presentation hints of the view models. The presenter
    // hands a hint to the activities from the top down until one returns true.
    public static class LUPresentationHintHandler
    {
        public static bool ChangePresentation(Activity activity, IMvxViewModel viewModel, MvxPresentationHint hint)
        {
            switch (hint)
            {
                case PopToRootPresentationHint _:
                    break;
                case CloseToViewModelPresentationHint closeTo:
                    if (viewModel.GetType() == closeTo.ViewModelType)
                        return true;
                    break;
                case DismissModalPresentationHint _:
                case DismissPopupPresentationHint _:
                    // The modal screen or popup is the activity on top.
                    activity.Finish();
                    return true;
                default:
                    return false;
            }

            // The activities above the root or above the view model closed to finish. The root is
            // the activity that cleared the task when it started (Intro, HomeRoot: LUViewsContainer).
            if (activity.Intent?.Flags.HasFlag(ActivityFlags.ClearTask) == true)
                return true;
            activity.Finish();
            return false;
        }
    }
}
