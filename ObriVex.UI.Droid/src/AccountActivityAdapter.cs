/*
 * Maps each item of a one-section recycler list to a row layout, picking the layout from the
 * item's runtime type.
 */
using ObriVex.Core;
using MvvmCross.Droid.Support.V7.RecyclerView;
using QuasaDex.MvvmCross.Droid;

namespace ObriVex.UI.Droid
{
    /// <summary>
    /// One section, with rows picked by item type.
    /// </summary>
    public class AccountActivityAdapter : NMBaseRecyclerViewAdapter
    {
        #region Properties

        protected override int Sections
        {
            get { return 1; }
        }

		#endregion

        #region Methods

        protected override int GetItemViewTypeForSectionAndRow(int section, int row)
		{
			var item = GetItemForSectionAndRow(section, row);

		    // The expiring-points check comes first, so it wins if that item type is also an
		    // AccountActivityViewItem; any other type gets InvalidItemViewType.
		    if (item is ExpiringPointsAccountActivityViewItem)
                return Resource.Layout.RecyclerViewCell_AccountActivityExpiringPointsRow;
		    else if(item is AccountActivityViewItem)
		        return Resource.Layout.RecyclerViewCell_AccountActivityRow;
		    else
                return InvalidItemViewType;
        }

        #endregion

	}
}
