/*
 * Converts an ImageResource into an Android drawable resource id by looking up its name in the app
 * package. A null value gives 0.
 */
using System;
using System.Globalization;
using MvvmCross.Platform;
using MvvmCross.Platform.Converters;
using MvvmCross.Platform.Droid;
using Android.Content;
using ObriVex.Core;

namespace ObriVex.UI.Droid
{
	public class ImageResourceToDrawableIdConverter : MvxValueConverter<ImageResource, int>
	{
		Context Context 
		{
			get { 
				// Resolved on every access, so the application context is always current.
				return Mvx.Resolve<IMvxAndroidGlobals> ().ApplicationContext;
			}
		}

		protected override int Convert (ImageResource value, Type targetType, object parameter, CultureInfo culture)
		{
			if (value == null) {
				// 0 is Android's "no resource" id.
				return 0;
			} else {
				// The name is lowercased because Android resource names are lowercase;
				// GetIdentifier returns 0 if no drawable matches.
				var imageFile = value.ResourceName.ToLowerInvariant();
				return Context.Resources.GetIdentifier(imageFile, "drawable", Context.PackageName);
			}
		}
	}
}
