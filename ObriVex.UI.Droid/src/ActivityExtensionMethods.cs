using Android.App;
using Android.Content;
using Android.Views.InputMethods;

namespace ObriVex.UI.Droid
{
    public static class ActivityExtensionMethods
    {
        /// <summary>
        /// Hides the keyboard of the activity's focused view, if any.
        /// </summary>
        public static void CloseSoftKeyboard(this Activity activity)
        {
            var inputMethodManager = (InputMethodManager)activity.GetSystemService(Context.InputMethodService);
            inputMethodManager.HideSoftInputFromWindow(activity.CurrentFocus?.WindowToken, HideSoftInputFlags.None);
        }
    }
}
