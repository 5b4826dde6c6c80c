/*
 * MvvmCross target binding that sets a view's background from an integer drawable resource id.
 */
using System;
using Android.Graphics.Drawables;
using Android.Views;
using MvvmCross.Binding.Droid.Target;
using MvvmCross.Platform.Droid;

namespace ObriVex.UI.Droid
{

    public class BackgroundImageBinding : MvxAndroidTargetBinding
	{
        public BackgroundImageBinding(View view) : base(view)
        {
        }

		protected override void SetValueImpl (object target, object value)
		{
			var view = (View)target;
			// If the target view is missing, the update is skipped.
			if (view == null)
				return;

            // The value must be a drawable resource id, which matches the int TargetType.
            view.SetBackgroundResource((int)value);
		}

		public override Type TargetType
		{
			get { return typeof(int); }
		}        
    }
}
