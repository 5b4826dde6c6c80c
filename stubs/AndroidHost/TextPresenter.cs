// Stand-in for the app's view presenter on a drawing device: shows each request as a text screen (a page of the screen on top
// when the app's view for it is a fragment) and applies Close and the app's presentation hints to the screens.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using Android.App;
using Android.Content;
using MvvmCross.Core.ViewModels;
using MvvmCross.Core.Views;
using MvvmCross.Droid.Views;
using MvvmCross.Platform;
using ObriVex.Core;
using QuasaDex.MvvmCross.Droid;

namespace AndroidHost
{
    public class TextPresenter : IMvxAndroidViewPresenter
    {
        static readonly MethodInfo AdjustIntent = typeof(MvxAndroidViewsContainer).GetMethod("AdjustIntentForPresentation", BindingFlags.NonPublic | BindingFlags.Instance);

        public void Show(MvxViewModelRequest request)
        {
            var top = Host.Top;
            // An activity of the app on top may take the request itself (the launcher takes SplashViewModel).
            if (top is INMSupportFragmentHost host && host.CanShowRequest(request) && host.ShowCachedFragmentIfAvailable(request))
            {
                Host.PrintTop();
                return;
            }
            var views = (MvxAndroidViewsContainer)Mvx.Resolve<IMvxViewsContainer>();
            var viewType = views.GetViewType(request.ViewModelType);
            if (top is Screen screen && typeof(Android.Support.V4.App.Fragment).IsAssignableFrom(viewType))
            {
                screen.AddPage(Mvx.Resolve<IMvxViewModelLoader>().LoadViewModel(request, null));
                return;
            }
            var intent = new Intent(Application.Context, typeof(Screen));
            intent.PutExtra(MvxAndroidViewsContainer.ExtrasKey, Mvx.Resolve<IMvxNavigationSerializer>().Serializer.SerializeObject(request));
            // The launch flags the app's views container gives the request
            AdjustIntent.Invoke(views, new object[] { intent, request });
            // Android starts the activity once the work in hand on the main thread is done.
            var main = SynchronizationContext.Current;
            if (main == null) Start(intent, request, top);
            else main.Post(_ => Start(intent, request, top), null);
        }

        // The device clears the top down to an activity of the same class, and all screens are of one class: the screen of
        // the same view model is cleared with those above it once the new one is on top.
        static void Start(Intent intent, MvxViewModelRequest request, Activity from)
        {
            var cleared = new List<Activity>();
            // The app's DealsHostView draws nothing: of the children its view model requests, it starts the selected one and finishes.
            if (from is Screen { ViewModel: DealsHostViewModel host } && (request.ViewModelType == typeof(CouponsViewModel) || request.ViewModelType == typeof(RewardsViewModel)))
            {
                if (request.ViewModelType != (host.SelectedChildViewModelType == DealsHostViewModel.ChildViewModelType.Rewards ? typeof(RewardsViewModel) : typeof(CouponsViewModel))) return;
                cleared.Add(from);
            }
            if (intent.Flags.HasFlag(ActivityFlags.ClearTop))
            {
                var same = AndroidDevice.Activities.OfType<Screen>().LastOrDefault(s => s.ViewModel?.GetType() == request.ViewModelType);
                cleared.AddRange(AndroidDevice.Activities.SkipWhile(a => same == null || a != same));
                intent.SetFlags(intent.Flags & ~ActivityFlags.ClearTop);
            }
            ((Context)Host.Top ?? Application.Context).StartActivity(intent);
            cleared.ForEach(a => a.Finish());
        }

        public void ChangePresentation(MvxPresentationHint hint)
        {
            var activities = AndroidDevice.Activities;
            switch (hint)
            {
                case MvxClosePresentationHint close:
                    foreach (var activity in activities.Reverse())
                    {
                        if (activity is Screen screen && screen.Pages.Contains(close.ViewModelToClose))
                        {
                            screen.ClosePage(close.ViewModelToClose);
                            return;
                        }
                        if ((activity as IMvxView)?.ViewModel == close.ViewModelToClose)
                        {
                            activity.Finish();
                            return;
                        }
                    }
                    Host.Print("[presenter] nothing to close for " + close.ViewModelToClose?.GetType().Name);
                    break;
                default:
                    // The activities from the top down until one has applied the hint
                    foreach (var activity in activities.Reverse())
                    {
                        if (activity is Screen screen ? screen.ChangePresentation(hint) : (activity as INMSupportFragmentHost)?.ChangePresentation(hint) == true)
                            return;
                    }
                    Host.Print("[presenter] hint not applied: " + hint.GetType().Name);
                    break;
            }
        }
    }
}
