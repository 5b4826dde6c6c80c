/*
 * Sets launch intent flags by target view model when an activity is started for a request.
 */
using MvvmCross.Droid.Views;
using Android.Content;
using ObriVex.Core;
using MvvmCross.Core.ViewModels;

namespace ObriVex.UI.Droid
{
    public class LUViewsContainer : MvxAndroidViewsContainer
    {
        public LUViewsContainer(Context context) : base(context)
        {
        }

        protected override void AdjustIntentForPresentation(
            Android.Content.Intent intent, MvxViewModelRequest request)
        {
            // Intro and home root start in a fresh task, because ClearTask with NewTask removes
            // all earlier activities; SetFlags replaces any flags already on the intent.
            if (request.ViewModelType == typeof(IntroViewModel) || request.ViewModelType == typeof(HomeRootViewModel))
            {
                intent.SetFlags(
                    ActivityFlags.ClearTask |
                    ActivityFlags.NewTask);
            }
            else if (request.ViewModelType == typeof(ProfileViewModel) 
                     || request.ViewModelType == typeof(CardManagementViewModel))
            {
                // ClearTop reuses a profile or card management activity already in the task and
                // finishes those above it; other types leave the intent unchanged.
                intent.SetFlags(ActivityFlags.ClearTop);
            }
        }
    }
}
