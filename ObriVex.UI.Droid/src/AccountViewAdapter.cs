/*
 * Chooses a row layout for each item in a single-section account list. The item for a row is taken
 * by position from ItemsSource, and its runtime type picks the header, account or version layout.
 * Items of any other type get InvalidItemViewType.
 */
using QuasaDex.MvvmCross.Droid;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Binding.ExtensionMethods;
using MvvmCross.Platform;
using ObriVex.Core;

namespace ObriVex.UI.Droid
{
    public class AccountViewAdapter : NMBaseRecyclerViewAdapter
    {
		/// <summary>
		/// The list has exactly one section, so the section index is never needed to find an item.
		/// </summary>
		protected override int Sections { get { return 1; } }

        public AccountViewAdapter()
        {
        }

        protected override int GetItemViewTypeForSectionAndRow(int section, int row)
		{
			var item = GetItemForSectionAndRow (section, row);

            if (item is AccountHeaderItem)
			{
				return Resource.Layout.Partial_AccountHeader;
            }
            else if (item is AccountViewItem) 
			{
				return Resource.Layout.Partial_AccountItem;
			}
            else if (item is AccountVersionViewItem)
            {
				return Resource.Layout.Partial_AccountVersion;
            }

			return InvalidItemViewType;
		}

        protected override object GetItemForSectionAndRow(int section, int row)
        {
			// The section argument is ignored and the row is used directly as the index into
			// ItemsSource.
			return ItemsSource.ElementAt(row);
        }

        protected override object GetItemForSectionHeader(int section)
        {
            // No section header row is produced.
            return null;
        }

    }
}
