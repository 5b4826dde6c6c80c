/*
 * Loads typefaces from the app's assets by font family, caches them, and adds TextView extensions
 * that apply them. A family maps to Fonts/<family>.otf and is created once, then reused. Any
 * failure, such as a missing asset, is traced and falls back to the default typeface.
 */
using Android.App;
using Android.Graphics;
using ObriVex.Core;
using MvvmCross.Platform;
using System;
using System.Collections.Generic;

namespace ObriVex.UI.Droid
{
	public static class TextViewExtensionMethods
	{
		public static void SetFont(this Android.Widget.TextView textView, Font font)
		{
			textView.SetTypeface(FontUtil.GetTypeface(font), TypefaceStyle.Normal); 
		}

		public static void SetFont(this Android.Widget.TextView textView, Font font, TypefaceStyle style)
		{
			textView.SetTypeface(FontUtil.GetTypeface(font), style);
		}
	}

	public static class FontUtil
	{
		/// <summary>
		/// Keyed by the family name plus '#'. The dictionary is static, so it lasts for the whole
		/// process, and no entries are ever removed.
		/// </summary>
		static Dictionary<string, Typeface> _cache = new Dictionary<string, Typeface>();

		public static Typeface GetTypeface(Font font)
		{
			try
			{
				string fontPath = "Fonts/" + font.FontFamily + ".otf";

				var cacheKey = font.FontFamily + "#";
				if (!_cache.ContainsKey(cacheKey))
				{
					_cache[cacheKey] = Typeface.CreateFromAsset(Application.Context.Assets, fontPath);
				}

				return _cache[cacheKey];
			}
			catch (Exception exception)
			{
				// Failures are not cached, so a font that fails to load is tried again on every
				// call.
				Mvx.Trace(exception.ToString());
				return Typeface.Default;
			}
		}
	}
}
