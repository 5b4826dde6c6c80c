/*
 * Base activity for screens hosting a single view model: each activity result is republished on
 * the messenger, and presentation hints go to the shared handler with this activity and its view
 * model.
 */
using Android.App;
using Android.Content;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Plugins.Messenger;
using QuasaDex.MvvmCross.Core;
using QuasaDex.MvvmCross.Droid;

namespace ObriVex.UI.Droid
{
    public abstract class LUActivity<TViewModel> : NMAppCompatActivity<TViewModel>
        where TViewModel : NMViewModel
    {
        /// <summary>
        /// Republishes every activity result through the messenger so view models can react without
        /// holding the activity.
        /// </summary>
        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // Runs after the base call, so subscribers hear of the result only once the base class
            // has handled it.
            Mvx.Resolve<IMvxMessenger>().Publish(new NMActivityResultMessage(this, requestCode, resultCode, data));
        }

        public override bool ChangePresentation(MvxPresentationHint hint)
        {
            // Unlike LUNavigatingActivity, no close-to hints are handled here first.
            return LUPresentationHintHandler.ChangePresentation(this, ViewModel, hint);
        }
    }
}
