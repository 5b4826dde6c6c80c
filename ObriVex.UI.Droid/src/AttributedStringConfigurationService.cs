using Android.Content;

using MvvmCross.Platform;

using QuasaDex.Resources.Core;
using QuasaDex.Resources.Droid;

using Android.Graphics;

using Android.Text.Style;
using MvvmCross.Platform.Droid.Platform;
using Android.App;
using Android.Support.V4.Content;
using ObriVex.Core;

namespace ObriVex.UI.Droid
{
    public class AttributedStringConfigurationService : INMAttributedStringConfigurationService
    {
        #region Properties

        Activity CurrentActivity
        {
            get
            {
                // Colours are resolved through the current top activity, which must exist whenever
                // a span is built.
                return Mvx.Resolve<IMvxAndroidCurrentTopActivity>().Activity;
            }
        }

        #endregion

        #region Constructors

        public AttributedStringConfigurationService() { }

        #endregion

        #region Methods

        /// <summary>
        /// Maps a component's Format value to a span. Matching is exact and case-sensitive.
        /// </summary>
        public CharacterStyle GetFormattedStringForComponent(NMFormattedStringComponent component)
        {
            //Different formatting options may be added here according to strings
            //provided on your translation

            //for example, for a component with format "bold", we'll return a 
            //new StyleSpan with Typeface style Bold


            if (!string.IsNullOrEmpty(component.Format) && component.Format.Equals("bold"))
            {
                return new StyleSpan(TypefaceStyle.Bold);
            }
            else if (!string.IsNullOrEmpty(component.Format) && component.Format.Equals("yellow"))
            {
				// The colour comes from the app's yellow_main resource.
				return new ForegroundColorSpan (new Color(ContextCompat.GetColor(CurrentActivity, Resource.Color.yellow_main)));
            }
            else if (!string.IsNullOrEmpty(component.Format) && component.Format.Equals("underline"))
            {
                return new UnderlineSpan();
            }

            //for all other components, return a normal Style Span
            return new StyleSpan(TypefaceStyle.Normal);
        }

        #endregion
    }
}
