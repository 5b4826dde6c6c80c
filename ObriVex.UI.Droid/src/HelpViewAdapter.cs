/*
 * Picks the row layout for help list items by runtime type: regular help items and legal items
 * each get their own partial layout.
 */
using ObriVex.Core;
using QuasaDex.MvvmCross.Droid;

namespace ObriVex.UI.Droid
{
    public class HelpViewAdapter : NMBaseRecyclerViewAdapter
	{		

		protected override int GetItemViewTypeForSectionAndRow(int section, int row)
		{
			var item = GetItemForSectionAndRow (section, row);

			if (item is AndroidHelpViewItem)
            {
				return Resource.Layout.Partial_HelpItem;
            }
            else if (item is AndroidHelpViewLegalItem)
            {
                return Resource.Layout.Partial_HelpLegalItem;
            }

			// Items of any other type get the base class's invalid type marker.
			return InvalidItemViewType;
		}
	}
}
