/*
 * Translucent portrait activity for typing a card number. It focuses the number field as soon as
 * it is created and submits when the keyboard's Done action fires.
 */
using Android.App;
using Android.Widget;
using Android.OS;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using ObriVex.Core;
using MvvmCross.Droid.Platform;
using Android.Content;
using Java.Lang;
using Android.Graphics.Drawables;
using Android.Support.V7.Widget;
using Android.Views;
using QuasaDex.Resources.Core;
using Android.Content.PM;
using Android.Views.InputMethods;

namespace ObriVex.UI.Droid
{
    [Activity(Theme="@style/Theme.AppCompat.Translucent", ScreenOrientation = ScreenOrientation.Portrait)]
    public class NewCardView : LUActivity<NewCardViewModel>
    {
        protected override void OnCreate (Bundle bundle)
        {
            base.OnCreate (bundle);
            SetContentView (Resource.Layout.NewCardView);
            FindViewById<EditText> (Resource.Id.card_number).RequestFocus ();
            // Only the Done action does anything: it closes the soft keyboard first and then runs
            // SubmitCardNumberCommand, so the keyboard is already gone when the command runs.
            // Other editor actions are ignored here.
            FindViewById<EditText> (Resource.Id.card_number).EditorAction += (sender, e) => {
                if (e.ActionId == ImeAction.Done) {
                    this.CloseSoftKeyboard ();
                    ViewModel.SubmitCardNumberCommand.Execute ();
                }
            };
        }
    }
}
