/*
 * Converts an ImageResource into a System.Uri built from its ResourceName; null stays null.
 */
using System;
using System.Globalization;
using ObriVex.Core;
using MvvmCross.Binding;
using MvvmCross.Platform.Converters;

namespace ObriVex.UI.Droid
{
	public class ImageResourceToUriConverter : MvxValueConverter<ImageResource, Uri>
	{
		protected override Uri Convert (ImageResource value, Type targetType, object parameter, CultureInfo culture)
		{
			if (value == null) {
				return null;
			} else {
				// The Uri string constructor throws if ResourceName is not an absolute URI.
				return new Uri(value.ResourceName);
			}
		}
	}
}
