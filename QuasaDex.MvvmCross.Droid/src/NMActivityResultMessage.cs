/*
 * Carries an activity result as a messenger message: the request code, the Android result code and
 * the result intent. Subscribers to the MvvmCross messenger receive it, and the values are set
 * only by the constructor.
 */
using Android.App;
using Android.Content;
using MvvmCross.Plugins.Messenger;

namespace QuasaDex.MvvmCross.Droid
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
