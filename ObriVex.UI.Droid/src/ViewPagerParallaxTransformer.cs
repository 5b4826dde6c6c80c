/*
 * ViewPager page transformer that gives offer pages a parallax effect. For a page within one page
 * width of center, each named child is shifted by position × page width divided by its own factor,
 * so a smaller divisor moves a view further. For example, with width 1080 and position 0.5 the
 * logo moves 192.9 px, the image 308.6 px and the background 54 px. The background also fades in
 * as the page moves off center. Every page passed in must contain all of these child ids.
 */
using System;
using Android.Graphics.Drawables;
using MvvmCross.Platform;
using Android.Views;
using Android.Graphics;
using Android.Util;
using Android.Content;

using MvvmCross.Droid.Support.V4;
using Android.Support.V4.View;
using Android.Support.V4.Content;

namespace ObriVex.UI.Droid
{
    public class ViewPagerParallaxTransformer : Java.Lang.Object,ViewPager.IPageTransformer
    {


        public ViewPagerParallaxTransformer ()
        {
        }

		#region IPageTransformer implementation

		public void TransformPage (Android.Views.View page, float position)
		{
            // Width is in pixels and sets the scale of every offset.
            var width = page.Width;

            // Position is 0 for the centered page and ±1 for a page one full width to either side.
            if(position >= -1f && position <= 1f)
            {
                // Alpha is 0 when the page is centered and rises to 1 at ±1.
                page.FindViewById(Resource.Id.SuggestedOffers_Item_BackgroundView).Alpha = 0f + Java.Lang.Math.Abs(position);
                //parallax calculations

                page.FindViewById(Resource.Id.TopOffers_Item_CircleLogo).TranslationX = position * width / 2.8f;
                page.FindViewById(Resource.Id.TopOffers_Item_CircleLogo).Animate().SetDuration(300);
                // The divisor 1.75 moves the image further than the logo at 2.8, which creates the
                // depth effect.
                page.FindViewById(Resource.Id.SuggestedOffers_Item_ImageView).TranslationX = position * width / 1.75f;
                page.FindViewById(Resource.Id.SuggestedOffers_Item_ImageView).Animate().SetDuration(500);

                // The background barely moves (width/10), so it works as the far layer.
                page.FindViewById(Resource.Id.SuggestedOffers_Item_BackgroundView).TranslationX = position * width / 10;
                page.FindViewById(Resource.Id.SuggestedOffers_Item_TextHolderLayout).TranslationX = position * width / 1.5f;

                page.FindViewById(Resource.Id.TopOffers_Item_SubTitleLabel).TranslationX = position * width / 1.75f;
                page.FindViewById(Resource.Id.TopOffers_Item_DistanceLabel).TranslationX = position * width / 1.75f;
                // The expiration, sub-subtitle and "no deals" labels share one offset so they move
                // as a group.
                page.FindViewById(Resource.Id.TopOffers_Item_ExpirationLabel).TranslationX = position * width / 2f;
                page.FindViewById(Resource.Id.TopOffers_Item_SubSubTitleLabel).TranslationX = position * width / 2f;
                page.FindViewById(Resource.Id.TopOffers_Item_NoDealsExpireYaLabel).TranslationX = position * width / 2f;
            
            }
            else
            {
                // Pages further than one width away only have their own alpha reset; their
                // children keep their last transforms.
                page.Alpha = 1f;
            }

		}
		#endregion
    }
}
