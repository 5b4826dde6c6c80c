/*
 * Gender selection step of registration. Two layout buttons send Sir or Mrs to the view model, and
 * a binding on its Gender property recolours both choices. The selected option gets the white icon
 * and text colour and the other turns gray; null or any other value grays both. The click handlers
 * and the binding capture the inflated view, and the binding looks up its four child views again
 * on each Gender change.
 */
using System;
using Android.OS;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.BindingContext;
using QuasaDex.MvvmCross.Droid;
using ObriVex.Core;
using Android.Support.V4.Content;

namespace ObriVex.UI.Droid
{
    public class RegisterStep2View : LUFragment<RegisterStep2ViewModel>
    {
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            var view = this.BindingInflate(Resource.Layout.RegisterStep2View, null);

            var maleButton = view.FindViewById<LinearLayout>(Resource.Id.Button_Male);
            // The male command receives Gender.Sir as its parameter, and the female button below
            // passes Gender.Mrs.
            maleButton.Click += (sender, e) => ViewModel.SetGenderToMaleCommand.Execute(Gender.Sir);

            var femaleButton = view.FindViewById<LinearLayout>(Resource.Id.Button_Female);
            femaleButton.Click += (sender, e) => ViewModel.SetGenderToFemaleCommand.Execute(Gender.Mrs);

            Action<object> action = (obj) =>
            {
                var maleImage = view.FindViewById<ImageView>(Resource.Id.Button_MaleImageView);
                var maleText = view.FindViewById<TextView>(Resource.Id.Button_MaleText);
                var femaleImage = view.FindViewById<ImageView>(Resource.Id.Button_FemaleImageView);
                var femaleText = view.FindViewById<TextView>(Resource.Id.Button_FemaleText);

                // Example: Gender.Mrs fails the first check and matches the second, which grays
                // male, whitens female and returns before the fallback below.
                if (obj != null)
                {
                    if ((Gender)obj == Gender.Sir)
                    {
                        maleImage.SetImageResource(Resource.Drawable.IconMaleWhite);
                        maleText.SetTextColor(ContextCompat.GetColorStateList(this.Context, Resource.Color.luWhite));
                        femaleImage.SetImageResource(Resource.Drawable.IconFemaleGray);
                        femaleText.SetTextColor(ContextCompat.GetColorStateList(this.Context, Resource.Color.luFontDarkGray));
                        return;
                    }

                    if ((Gender)obj == Gender.Mrs)
                    {
                        maleImage.SetImageResource(Resource.Drawable.IconMaleGray);
                        maleText.SetTextColor(ContextCompat.GetColorStateList(this.Context, Resource.Color.luFontDarkGray));
                        femaleImage.SetImageResource(Resource.Drawable.IconFemaleWhite);
                        femaleText.SetTextColor(ContextCompat.GetColorStateList(this.Context, Resource.Color.luWhite));
                        return;
                    }
                }
                // Reached for null or any value other than Sir or Mrs, so neither option looks
                // selected.
                maleImage.SetImageResource(Resource.Drawable.IconMaleGray);
                maleText.SetTextColor(ContextCompat.GetColorStateList(this.Context, Resource.Color.luFontDarkGray));
                femaleImage.SetImageResource(Resource.Drawable.IconFemaleGray);
                femaleText.SetTextColor(ContextCompat.GetColorStateList(this.Context, Resource.Color.luFontDarkGray));
            };

            // Bound after inflation because the action needs the inflated view.
            var bindingSet = this.CreateBindingSet<RegisterStep2View, RegisterStep2ViewModel>();
            bindingSet.Bind(action).For("Object").To(vm => vm.Gender);
            bindingSet.Apply();

            return view;
        }
    }
}
