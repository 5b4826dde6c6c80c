/*
 * Employee id step of registration: pressing Done on the keyboard submits the step through
 * ProceedCommand.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using ObriVex.Core;
using Android.Views.InputMethods;
using MvvmCross.Binding.Droid.BindingContext;
using QuasaDex.MvvmCross.Droid;

namespace ObriVex.UI.Droid
{
    public class RegisterStep4View : LUFragment<RegisterStep4ViewModel>
    {
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            var view = this.BindingInflate(Resource.Layout.RegisterStep4View, null);
            var employeeIdEditText = view.FindViewById<EditText>(Resource.Id.EditText_EmployeeId);

            employeeIdEditText.EditorAction += (sender, e) =>
            {
                // Other IME actions are ignored by this handler.
                if (e.ActionId == ImeAction.Done)
                {
                    // If the command cannot run, the keyboard stays open and nothing happens;
                    // otherwise the keyboard closes before the step proceeds.
                    if (ViewModel.ProceedCommand.CanExecute())
                    {
                        Activity.CloseSoftKeyboard();
                        ViewModel.ProceedCommand.Execute();
                    }
                }
            };

            return view;
        }
    }
}
