/*
 * Chooses row layouts for the summer-promotion detail list: detail items use the image layout or
 * the web view layout depending on their Type, and footer items use the footer layout.
 */
using Android.OS;
using Android.Views;
using ObriVex.Core;
using Android.Webkit;

using MvvmCross.Binding.Droid.BindingContext;
using Android.Support.V7.Widget;
using Android.Widget;
using MvvmCross.Droid.Support.V7.RecyclerView;
using QuasaDex.MvvmCross.Droid;

namespace ObriVex.UI.Droid
{
    public class SuperSummerDetailViewRecyclerViewAdapter : NMBaseRecyclerViewAdapter
    {
		protected override int GetItemViewTypeForSectionAndRow(int section, int row)
		{
            var item = GetItemForSectionAndRow(section, row);
            // The pattern match both tests the type and gives typed access to Type.
            if (item is SuperSummerDetailViewItem viewItem)
            {
                if (viewItem.Type == SuperSummerDetailType.Normal)
                {
                    return Resource.Layout.Partial_SuperSummerDetailViewImageType;
                }
                else
                {
                    // Any Type other than Normal falls back to the web view layout.
                    return Resource.Layout.Partial_SuperSummerDetailViewWebViewType;
                }
            }
            else if (item is SuperSummerFooterViewItem)
            {
                // Footer rows use their own layout, whatever their content.
                return Resource.Layout.Partial_SuperSummerDetailViewFooterType;
            }
            else
                return InvalidItemViewType;
		}
    }
}
