/*
 * Turns hex color text into an MvxColor, falling back to the everGreen resource color for null or
 * empty input.
 */
using System;
using QuasaDex.Resources.Core;
using MvvmCross.Platform.UI;

namespace ObriVex.Core
{
	public class ColorConvertorService : IColorConverterService
	{
		public ColorConvertorService ()
		{
		}

		public MvxColor ConvertFromHex(string value)
		{
			if (String.IsNullOrEmpty(value))
			{

				return NMResources.GetColor("everGreen");
          
			} else
			{

				// Example: "#80FF0000" becomes "80FF0000". Its length is 8, so alpha 128 is read
				// first and the offset moves to 2, giving red 255, green 0 and blue 0. A six-digit
				// value keeps alpha 255.
				value = value.Replace("#", "");

				int current = 0;

				int alpha = 255;

				if (value.Length == 8)
				{
					alpha = Int32.Parse(value.Substring(0, 2), System.Globalization.NumberStyles.HexNumber);
					current = 2;
				}

				int red = Int32.Parse(value.Substring(current, 2), System.Globalization.NumberStyles.HexNumber);

				int green = Int32.Parse(value.Substring(current + 2, 2), System.Globalization.NumberStyles.HexNumber);

				int blue = Int32.Parse(value.Substring(current + 4, 2), System.Globalization.NumberStyles.HexNumber);

				return new MvxColor(red, green, blue, alpha);
			}
		}

	}

}
