/*
 * Maps a list of profile header items onto a sectioned recycler view: each source element is one
 * section, whose header is the element itself and whose rows are its Items. Row layouts are chosen
 * by the row item's type, and the layout resource id also serves as the view type.
 */
using MvvmCross.Binding.ExtensionMethods;
using ObriVex.Core;
using QuasaDex.MvvmCross.Droid;

namespace ObriVex.UI.Droid
{
    /// <summary>
    /// One section per ProfileHeaderViewItem of the source: the header item heads it and its Items
    /// are the rows, each with the layout of its type.
    /// </summary>
    public class ProfilViewAdapter : NMBaseRecyclerViewAdapter
    {
        protected override int Sections
        {
            // Every source element must be a ProfileHeaderViewItem, because GetSectionItemAt casts
            // it.
            get { return ItemsSource.Count(); }
        }

        protected override int GetRowsInSection(int section)
        {
            return GetSectionItemAt(section).Items.Count;
        }

        protected override object GetItemForSectionHeader(int section)
        {
            return GetSectionItemAt(section);
        }

        protected override object GetItemForSectionAndRow(int section, int row)
        {
            return GetSectionItemAt(section).Items[row];
        }

        protected override int GetItemViewTypeForSectionHeader(int section)
        {
            return Resource.Layout.Partial_ProfileHeader;
        }

        /// <summary>
        /// Example: a ProfileAddressKeyValueViewItem row gets Partial_ProfileAddressKeyValueItem,
        /// and a row of any unlisted type gets InvalidItemViewType.
        /// </summary>
        protected override int GetItemViewTypeForSectionAndRow(int section, int row)
        {
            var item = GetItemForSectionAndRow(section, row);

            if (item is ProfileKeyValueViewItem)
            {
                return Resource.Layout.Partial_ProfileKeyValueItem;
            }
            else if (item is ProfileAddressKeyValueViewItem)
            {
                return Resource.Layout.Partial_ProfileAddressKeyValueItem;
            }
            else if (item is ProfileViewButtonViewItem)
            {
                return Resource.Layout.Partial_ProfileButtonItem;
            }

            return InvalidItemViewType;
        }

        private ProfileHeaderViewItem GetSectionItemAt(int section)
        {
            // Looked up by position on each call, so the sections follow the source's current
            // order.
            return (ProfileHeaderViewItem)ItemsSource.ElementAt(section);
        }
    }
}
