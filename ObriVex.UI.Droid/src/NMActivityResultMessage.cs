/*
 * Messenger message that carries an activity result, meaning the request code, result code and
 * returned intent. Services such as SharingService can then react to results without being
 * activities.
 */
using Android.App;
using Android.Content;
using MvvmCross.Plugins.Messenger;

namespace ObriVex.UI.Droid
{
    public class NMActivityResultMessage : MvxMessage
    {
        public NMActivityResultMessage(object sender, int requestCode, Result resultCode, Intent data)
            : base(sender)
        {
            RequestCode = requestCode;
            ResultCode = resultCode;
            Data = data;
        }

        public int RequestCode { get; private set; }

        public Result ResultCode { get; private set; }

        public Intent Data { get; private set; }
    }

}
