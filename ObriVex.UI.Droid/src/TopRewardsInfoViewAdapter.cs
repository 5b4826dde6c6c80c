/*
 * Maps each top rewards list item to its partial layout by runtime type; the four item types each
 * have a layout of their own.
 */
using QuasaDex.MvvmCross.Droid;
using ObriVex.Core;

namespace ObriVex.UI.Droid
{
    public class TopRewardsInfoViewAdapter : NMBaseRecyclerViewAdapter
	{
		protected override int GetItemViewTypeForSectionAndRow(int section, int row)
		{
			// Types are tested in order and the first match wins, which matters if one item type
			// derives from another.
			var item = GetItemForSectionAndRow (section, row);

            if (item is TopRewardsInfoViewItem)
            {
                return Resource.Layout.Partial_TopRewardsInfoItem;
            }
            else if (item is TopRewardImageSubTitleViewItem)
            {
                return Resource.Layout.Partial_TopRewardImageSubTitleItem;
            }
            else if (item is TopRewardsInfoImageViewItem)
            {
                return Resource.Layout.Partial_TopRewardsInfoImageItem;
            }
            else if (item is TopRewardsTitleViewItem)
            {
                return Resource.Layout.Partial_TopRewardsInfoMenuTitleItem;
            }
            else 
            {
                // Any unknown item type gets the base class's invalid marker.
                return InvalidItemViewType;
            }

        }

	}
}
