using Android.Views;
using MvvmCross.Binding.Droid.Target;
using System;
using Android.Graphics;

namespace ObriVex.UI.Droid
{
    /// <summary>
    /// Sets a view's background colour from a bound ARGB int.
    /// </summary>
    public class BackgroundColorBinding : MvxAndroidTargetBinding
    {
        public BackgroundColorBinding(View view) : base(view)
        {

        }

        protected override void SetValueImpl(object target, object value)
        {
            var view = (View)target;
            if (view == null)
            {
                return;
            }
            // A value that is not an int, or null, throws at this unbox.
            view.SetBackgroundColor(new Color((int)value));
        }

        public override Type TargetType
        {
            get { return typeof(int);}
        }
    }
}
