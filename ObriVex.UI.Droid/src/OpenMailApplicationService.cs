/*
 * Opens the device's email app by starting a main-selector intent for the email category from
 * whichever activity MvvmCross reports as the current top one.
 */
using Android.App;
using Android.Content;
using ObriVex.Core;
using MvvmCross.Platform;
using MvvmCross.Platform.Droid.Platform;

namespace ObriVex.UI.Droid
{
    public class OpenMailApplicationService : IOpenMailApplicationService
    {
        Activity CurrentActivity
        {
            
            get { return Mvx.Resolve<IMvxAndroidCurrentTopActivity>().Activity;}
        }
        
        public OpenMailApplicationService ()
        {
        }

        public void OpenMailApplication()
        {
            var intent = Intent.MakeMainSelectorActivity(Intent.ActionMain, Intent.CategoryAppEmail);
            // NewTask makes the mail app start in its own task.
            intent.AddFlags(ActivityFlags.NewTask);
			CurrentActivity.StartActivity(intent);
            
        }
    }
}
