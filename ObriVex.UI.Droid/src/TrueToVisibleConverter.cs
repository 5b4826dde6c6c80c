/*
 * Binding converter from bool to view visibility. True shows the view. False hides it as Gone, or
 * as Invisible when the binding parameter is the string "invisible", which keeps its layout space.
 */
using Android.Views;
using MvvmCross.Platform.Converters;
using System;
using System.Globalization;

namespace ObriVex.UI.Droid
{
    public class TrueToVisibleConverter : MvxValueConverter<bool, ViewStates>
    {
        protected override ViewStates Convert(bool value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!value)
            {
                // Equals compares with the exact string, so any other casing falls back to Gone.
                if (parameter != null && parameter.Equals("invisible"))
                    return ViewStates.Invisible;
                else
                    return ViewStates.Gone;
            }
            else
            {
                return ViewStates.Visible;
            }
        }

    }
}
