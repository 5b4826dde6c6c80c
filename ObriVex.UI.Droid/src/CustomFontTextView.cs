/*
 * Text view that reads a font key and a line spacing from its XML attributes and applies the
 * matching font. The key names a property on the resolved IFontAppearanceService. GetPropValue
 * reads that property by reflection, and the result, cast to Font, goes through the SetFont
 * extension, which loads and caches the typeface.
 */
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using ObriVex.Core;
using MvvmCross.Platform;
using QuasaDex.Resources.Core;
using System;
using System.Reflection;

namespace ObriVex.UI.Droid
{
    [Register("obrivex.ui.droid.CustomFontTextView")]
    public class CustomFontTextView : TextView
    {

        /// <summary>
        /// Constructor the runtime uses when it wraps an existing Java instance; it reads no
        /// attributes.
        /// </summary>
        public CustomFontTextView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public CustomFontTextView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Android.Content.Res.TypedArray typedArray = context.Theme.ObtainStyledAttributes(attrs, Resource.Styleable.CustomFontTextView, 0, 0);

            try
            {
                // Indexes 0 and 1 follow the order of the attributes in the CustomFontTextView
                // styleable.
                var customFontKey = typedArray.GetString(0);
                var lineSpace = typedArray.GetInt(1,0);
                var fontAppearanceService = Mvx.Resolve<IFontAppearanceService>();

                if (customFontKey != null)
                {
                    this.SetFont(GetPropValue(fontAppearanceService, customFontKey) as Font);
                    // lineSpace is extra spacing added to each line, and the 1.0 multiplier keeps
                    // the normal height. Spacing changes only when a font key is set.
                    this.SetLineSpacing(lineSpace, 1.0f);
                }
            }
            finally
            {
                // The typed array is recycled in finally, so this happens even if resolving the
                // font throws.
                typedArray.Recycle();
            }
        }

        public static object GetPropValue(object src, string propName)
        {
            var type = src.GetType();
            PropertyInfo propInfo = type.GetProperty(propName);
            return propInfo.GetValue(src);
        }
    }
}
