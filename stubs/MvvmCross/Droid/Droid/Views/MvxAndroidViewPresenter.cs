// Stand-in for MvvmCross.Droid.Views.IMvxAndroidViewPresenter / MvxAndroidViewPresenter: shows a request by starting its
// activity and closes a view model by finishing the activity on top that shows it
using Android.App;
using Android.Content;
using MvvmCross.Core.ViewModels;
using MvvmCross.Core.Views;
using MvvmCross.Platform;
using MvvmCross.Platform.Droid;
using MvvmCross.Platform.Droid.Platform;
using MvvmCross.Platform.Platform;

namespace MvvmCross.Droid.Views
{
    public interface IMvxAndroidViewPresenter : IMvxViewPresenter
    {
    }

    public class MvxAndroidViewPresenter : IMvxAndroidViewPresenter
    {
        protected Activity Activity => Mvx.Resolve<IMvxAndroidCurrentTopActivity>().Activity;

        public virtual void Show(MvxViewModelRequest request)
        {
            var intent = Mvx.Resolve<IMvxAndroidViewModelRequestTranslator>().GetIntentFor(request);
            Show(intent);
        }

        // Without an activity on top the application context starts it. As on a device the activity starts after the main
        // thread's current work: until then the one on top stays the top one (a view model shown then closed closes its own).
        protected virtual void Show(Intent intent)
        {
            var activity = Activity;
            if (activity != null)
            {
                if (System.Threading.SynchronizationContext.Current is System.Threading.SynchronizationContext main) main.Post(_ => activity.StartActivity(intent), null);
                else activity.StartActivity(intent);
                return;
            }
            intent.AddFlags(ActivityFlags.NewTask);
            Mvx.Resolve<IMvxAndroidGlobals>().ApplicationContext.StartActivity(intent);
        }

        public virtual void ChangePresentation(MvxPresentationHint hint)
        {
            if (hint is MvxClosePresentationHint close)
            {
                Close(close.ViewModelToClose);
                return;
            }
            MvxTrace.Warning("Hint ignored {0}", hint.GetType().Name);
        }

        public virtual void Close(IMvxViewModel viewModel)
        {
            var activity = Activity;
            if (activity is IMvxView view && view.ViewModel == viewModel)
            {
                activity.Finish();
                return;
            }
            MvxTrace.Warning("Ignoring close for {0}: it is not shown by the activity on top", viewModel?.GetType().Name);
        }
    }
}
