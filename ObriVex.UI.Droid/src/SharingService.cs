/*
 * Opens an email composer through the system chooser and reports completion as a Task<bool>.
 * SendEmail creates a TaskCompletionSource, subscribes to NMActivityResultMessage and starts the
 * chooser for a result. OnActivityResult completes the task, unsubscribes and clears that state,
 * so another email can be sent. While a send is pending, further calls get the same task and start
 * nothing.
 */
using Android.App;
using Android.Content;
using Android.Net;
using Android.Text;
using ObriVex.Core;
using MvvmCross.Droid;
using MvvmCross.Platform;
using MvvmCross.Platform.Droid.Platform;
using MvvmCross.Plugins.Messenger;
using QuasaDex.Misc.Core;
using QuasaDex.MvvmCross.Core;
using QuasaDex.Resources.Core;
using System;
using System.Threading.Tasks;

namespace ObriVex.UI.Droid
{
    public class SharingService : ISharingService
    {

        /// <summary>
        /// Request code passed to StartActivityForResult and compared again when the result comes
        /// back.
        /// </summary>
        const int ActivityResultCodeSendMail = 23;
        readonly IMvxMessenger _messenger;
        /// <summary>
        /// Non-null only while a send is pending; SendEmail checks it to avoid starting a second
        /// chooser.
        /// </summary>
        TaskCompletionSource<bool> _taskCompletionSource;
        MvxSubscriptionToken _activityResultMessageSubscriptionToken;
        MvxSubscriptionToken _onAppFinishLaunchingMessageSubscriptionToken;


        public SharingService(IMvxMessenger messenger)
        {
            _messenger = messenger;
        }

        Activity CurrentActivity
        {
            get
            {
                // Resolved on each access, so the chooser starts from whichever activity is on top
                // at that moment.
                return Mvx.Resolve<IMvxAndroidCurrentTopActivity>().Activity;
            }
        }

        #region ISharingService implementation

        public Task<bool> SendEmail(string recipient, string subject, string body)
        {
            if (_taskCompletionSource != null) return _taskCompletionSource.Task;

            _taskCompletionSource = new TaskCompletionSource<bool>();

            // The subscription is made before the chooser starts, so a result that arrives
            // afterwards has a handler.
            _activityResultMessageSubscriptionToken = _messenger.Subscribe<NMActivityResultMessage>(OnActivityResult);

            var recipientList = new string[] { recipient };

            // A mailto URI with the recipient; the recipient also goes into ExtraEmail as an
            // array, which is the type that extra takes.
            var emailIntent = new Intent(Intent.ActionSend, Android.Net.Uri.FromParts("mailto", recipient, null));
            emailIntent.SetType("text/html");
            emailIntent.PutExtra(Intent.ExtraEmail, recipientList);
            emailIntent.PutExtra(Intent.ExtraSubject, subject);
            // The body is parsed as HTML into styled text.
            emailIntent.PutExtra(Intent.ExtraText, Html.FromHtml(body));
            CurrentActivity.StartActivityForResult(Intent.CreateChooser(emailIntent, NMResources.GetString("ShareEmailChooserTitle")), ActivityResultCodeSendMail);

            return _taskCompletionSource.Task;
        }

        #endregion




        #region event handlers and helper methods

        void OnActivityResult(NMActivityResultMessage obj)
        {
            // _taskCompletionSource should NOT be nil here!
            if (_taskCompletionSource == null) return;

            // Only the request code decides success; the result code is not checked.
            bool success = IsCorrectRequestCode(obj.RequestCode);

            _taskCompletionSource.SetResult(success);

            // Unsubscribing and clearing the source after SetResult leaves later result messages
            // with nothing to complete, and lets a new send start.
            _messenger.Unsubscribe<NMActivityResultMessage>(_activityResultMessageSubscriptionToken);
            _activityResultMessageSubscriptionToken = null;
            _taskCompletionSource = null;
        }

        bool IsCorrectRequestCode(int requestCode)
        {
            return requestCode == ActivityResultCodeSendMail;
        }

        void OnAppFinishLaunching(NMAppFinishedLaunchingMessage obj)
        {
            if (_taskCompletionSource == null) return;

            _taskCompletionSource = null;
        }



        #endregion

    }
}
