/*
 * MvvmCross value converter that turns true into a hidden view state and false into Visible.
 */
using System;
using System.Globalization;
using Android.Views;
using MvvmCross.Platform.Converters;

namespace ObriVex.UI.Droid
{
    public class TrueToGoneConverter : MvxValueConverter<bool, ViewStates>
    {
        protected override ViewStates Convert (bool value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value) {
                // Only the string parameter "invisible" gives Invisible, which keeps the view's
                // space; a null or any other parameter gives Gone.
                if (parameter != null && parameter.Equals ("invisible")) {
                    return ViewStates.Invisible;
                } else {
                    return ViewStates.Gone;
                }
            } else {
                return ViewStates.Visible;
            }
        }
    }
}
