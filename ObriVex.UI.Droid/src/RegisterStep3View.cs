/*
 * Birthday step of registration: tapping the birthday field opens a date picker seeded with the
 * current DateOfBirth, and the chosen date is written back to the view model.
 */
using System;
using Android.Widget;
using Android.OS;
using Android.Views;
using ObriVex.Core;
using MvvmCross.Binding.Droid.BindingContext;
using QuasaDex.MvvmCross.Droid;

namespace ObriVex.UI.Droid
{
    public class RegisterStep3View : LUFragment<RegisterStep3ViewModel>
    {
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            var view = this.BindingInflate(Resource.Layout.RegisterStep3View, null);

            var birthdayEditText = view.FindViewById<EditText>(Resource.Id.EditText_Birthday);
            birthdayEditText.SetOnClickListener(new ActionClickListener(() =>
            {
                // A new dialog and handler are created on each tap, with default(DateTime) as the
                // second argument.
                var dialogFragment = DatePickerDialogFragment.GetDatePickerDialogFragment(ViewModel.DateOfBirth, default(DateTime));
                dialogFragment.DateSelected += (sender, e) =>
                {
                    ViewModel.DateOfBirth = e.DateTime;
                };
                // Shown through the activity's framework FragmentManager, not the support one,
                // under the tag timepicker.
                dialogFragment.Show(this.Activity.FragmentManager, "timepicker");
            }));

            return view;
        }
    }
}
