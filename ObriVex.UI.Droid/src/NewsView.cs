/*
 * News fragment that only inflates its layout through the MvvmCross binding inflater, so all of
 * its content comes from bindings to NewsViewModel.
 */
using Android.OS;
using Android.Views;
using ObriVex.Core;

namespace ObriVex.UI.Droid
{
    public class NewsView : LUFragment<NewsViewModel>
    {
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            View view = this.BindingInflate(Resource.Layout.view_news, container, false);

            return view;
        }
    }

}
