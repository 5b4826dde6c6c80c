/*
 * Value converter for bindings that returns the negation of a bool, so true binds as false and
 * false as true.
 */
using System;
using System.Globalization;

namespace ObriVex.Core
{
    public class BoolInverterConverter : MvvmCross.Platform.Converters.MvxValueConverter<bool, bool>
    {
        protected override bool Convert(bool value, Type targetType, object parameter, CultureInfo culture)
        {
            return !value;
        }
    }
}
