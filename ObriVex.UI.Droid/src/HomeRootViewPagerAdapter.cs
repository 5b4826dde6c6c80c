/*
 * Pager adapter for the home screen that adds a list of tab icon drawables to the request-based
 * fragment adapter. The three icons are set once at construction, in the order dish, gift, news,
 * and are read through IconResources.
 */
using Android.Support.V4.App;
using ObriVex.Core;
using QuasaDex.MvvmCross.Droid;
using System.Collections.Generic;

namespace ObriVex.UI.Droid
{
    public class HomeRootViewPagerAdapter : NMRequestBasedSupportFragmentPagerAdapter
    {
        public List<int> IconResources { get; private set; }

        public HomeRootViewPagerAdapter(FragmentManager manager) : base(manager)
        {
            var iconResources = new List<int>();
            iconResources.Add(Resource.Drawable.bb_dish_tabbar);
            iconResources.Add(Resource.Drawable.bb_gift);
            iconResources.Add(Resource.Drawable.bb_news);
            IconResources = iconResources;
        }
    }

}
