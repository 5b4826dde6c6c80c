/*
 * Adapts a RecyclerView to a list split into sections, laying each section out flat as a header
 * item, then its rows, then a footer item. Subclasses describe the data through Sections,
 * GetRowsInSection and the item and view-type hooks. By default there is one section whose rows
 * are ItemsSource. Row counts per section are cached, and ItemCount and every position lookup read
 * that cache rather than the live data, so each data change must go through a Notify method or
 * SetItemsSource, which rebuild it. Binding a position resolves it to a section and row, picks a
 * view type, inflates a layout for it and sets the holder's DataContext.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using Android.Support.V7.Widget;
using Android.Views;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Droid.Support.V7.RecyclerView;
using MvvmCross.Droid.Support.V7.RecyclerView.ItemTemplates;
using MvvmCross.Binding.ExtensionMethods;

namespace QuasaDex.MvvmCross.Droid
{
    public class NMBaseRecyclerViewAdapter
        : MvxRecyclerAdapter
    {
        /// <summary>
        /// View type and layout id that mean "no layout": InflateViewForHolder answers it with a
        /// bare View instead of inflating. Headers and footers use it by default, so a plain
        /// adapter shows no visible header or footer content.
        /// </summary>
        public const int EmptyViewResourceId = -23;

        /// <summary>
        /// Returned by subclasses for items they have no layout for; such items get the empty view.
        /// </summary>
        protected const int InvalidItemViewType = EmptyViewResourceId;

        /// <summary>
        /// One entry per section holding its row count as last recalculated, so index i belongs to
        /// section i. Its length must match Sections, because GetAdapterItemCountOfSection indexes
        /// it directly and the list indexer throws past its end.
        /// </summary>
        private readonly IList<int> _cachedSectionRowCounts = new List<int>();

        /// <summary>
        /// Section count. The default single section makes the adapter a flat list framed by one
        /// header item and one footer item.
        /// </summary>
        protected virtual int Sections
        {
            get { return 1; }
        }

        /// <summary>
        /// Default row count for the single section is the whole ItemsSource count.
        /// </summary>
        protected virtual int GetRowsInSection(int section)
        {
            return ItemsSource.Count();
        }

        protected virtual int GetItemViewTypeForSectionHeader(int section)
        {
            return EmptyViewResourceId;
        }

        /// <summary>
        /// Rows use the template id of a default template selector when one is set, otherwise
        /// ItemTemplateId, so every row shares one view type here. The view type doubles as the
        /// layout id unless GetLayoutResourceIdForItemViewType is overridden.
        /// </summary>
        protected virtual int GetItemViewTypeForSectionAndRow(int section, int row)
        {
            var defaultTemplateSelector = ItemTemplateSelector as MvxDefaultTemplateSelector;
            if (defaultTemplateSelector != null)
                return defaultTemplateSelector.ItemTemplateId;

            return ItemTemplateId;
        }

        protected virtual int GetItemViewTypeForSectionFooter(int section)
        {
            return EmptyViewResourceId;
        }

        /// <summary>
        /// The identity default requires every view type to be either a layout resource id or
        /// EmptyViewResourceId.
        /// </summary>
        protected virtual int GetLayoutResourceIdForItemViewType(int viewType)
        {
            return viewType;
        }

        /// <summary>
        /// A null header item makes OnBindViewHolder collapse the header view to Gone.
        /// </summary>
        protected virtual object GetItemForSectionHeader(int section)
        {
            return null;
        }

        protected virtual object GetItemForSectionAndRow(int section, int row)
        {
            // Ignores section because the default has only one. Subclasses with several sections
            // must override this.
            return ItemsSource.ElementAt(row);
        }

        protected virtual object GetItemForSectionFooter(int section)
        {
            return null;
        }

        /// <summary>
        /// Post-bind hooks run after the holder's DataContext is set and, for headers and footers,
        /// after their visibility is set.
        /// </summary>
        protected virtual void OnPostBindViewHolderForSectionHeader(int section, object item, RecyclerView.ViewHolder holder)
        {
        }

        protected virtual void OnPostBindViewHolderForSectionAndRow(int section, int row, object item, RecyclerView.ViewHolder holder)
        {
        }

        protected virtual void OnPostBindViewHolderForSectionFooter(int section, object item, RecyclerView.ViewHolder holder)
        {
        }

        #region RecyclerView.IAdapter implementation

        /// <summary>
        /// Returns -1 for a position outside every section, such as a negative one or one at or
        /// past ItemCount.
        /// </summary>
        public override int GetItemViewType(int position)
        {
            int section;
            bool isHeader;
            int row;
            bool isFooter;
            if (TryGetSectionAndRowForAdapterPosition(position, out section, out isHeader, out row, out isFooter))
            {
                if (isHeader)
                    return GetItemViewTypeForSectionHeader(section);

                if (isFooter)
                    return GetItemViewTypeForSectionFooter(section);

                return GetItemViewTypeForSectionAndRow(section, row);
            }

            return -1;
        }

        protected override View InflateViewForHolder(ViewGroup parent, int viewType, IMvxAndroidBindingContext bindingContext)
        {
            var resourceId = GetLayoutResourceIdForItemViewType(viewType);
            // The empty type skips binding inflation entirely and gets a plain View created on the
            // parent's context.
            if (resourceId == EmptyViewResourceId)
                return new View(parent.Context);

            return bindingContext.BindingInflate(resourceId, parent, false);
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            // DataContext is set before any hook runs, so the hooks see a bound holder. The
            // position is resolved twice, once inside GetItem and again below.
            var item = GetItem(position);
            ((IMvxRecyclerViewHolder)holder).DataContext = item;

            int section;
            bool isHeader;
            int row;
            bool isFooter;
            if (TryGetSectionAndRowForAdapterPosition(position, out section, out isHeader, out row, out isFooter))
            {
                if (isHeader)
                {
                    // Headers and footers with a null item collapse to Gone. Visibility is set
                    // back to Visible otherwise, because a recycled holder may still carry Gone
                    // from an earlier bind.
                    SetItemViewVisibilityToGoneForNullItem(holder, item);
                    OnPostBindViewHolderForSectionHeader(section, item, holder);
                }
                else if (isFooter)
                {
                    SetItemViewVisibilityToGoneForNullItem(holder, item);
                    OnPostBindViewHolderForSectionFooter(section, item, holder);
                }
                else
                    OnPostBindViewHolderForSectionAndRow(section, row, item, holder);
            }
        }

        public override object GetItem(int position)
        {
            int section;
            bool isHeader;
            int row;
            bool isFooter;
            if (TryGetSectionAndRowForAdapterPosition(position, out section, out isHeader, out row, out isFooter))
            {
                if (isHeader)
                    return GetItemForSectionHeader(section);

                if (isFooter)
                    return GetItemForSectionFooter(section);

                return GetItemForSectionAndRow(section, row);
            }

            return null;
        }

        /// <summary>
        /// Sums header, rows and footer for each section from the cache. With row counts [2, 3]
        /// this gives 4 + 5 = 9. A section with no rows still contributes 2 items.
        /// </summary>
        public override int ItemCount
        {
            get
            {
                // Get the number of items from each section, remember that we're also adding item
                // to represent the header and footer views.
                var items = 0;
                for (var sectionIndex = 0; sectionIndex < Sections; sectionIndex++)
                    items += GetAdapterItemCountOfSection(sectionIndex);

                return items;
            }
        }

        #endregion

        #region Adapter position Utilities
        /// <summary>
        /// Translates an <paramref name="adapterPosition"/> to a section, row index and identifies it as being a header, row, or footer item.
        /// Every section will start with a header in the current implementation, and every section will end with a footer in the current implementation.
        /// </summary>
        public bool TryGetSectionAndRowForAdapterPosition(int adapterPosition, out int section, out bool isHeader, out int row, out bool isFooter)
        {
            isHeader = false;
            isFooter = false;

            var itemCount = 0;
            // Walks the sections, adding up their flat lengths in itemCount until the position
            // falls inside one. With row counts [2, 3], section 0 covers positions 0 to 3 and
            // section 1 covers 4 to 8. Position 6 is offset 2 in section 1, which is neither 0 nor
            // 4, so it is a row and row becomes 1. Position 4 is section 1's header and 8 is its
            // footer, both with row -1.
            for (var sectionIndex = 0; sectionIndex < Sections; sectionIndex++)
            {
                var itemsInCurrentSection = GetAdapterItemCountOfSection(sectionIndex);
                if (itemCount <= adapterPosition && adapterPosition < itemCount + itemsInCurrentSection)
                {
                    section = sectionIndex;
                    row = adapterPosition - itemCount;

                    // The header check comes first. Every section has at least 2 items, so its
                    // header offset and footer offset never coincide.
                    if (row == 0)
                    {
                        isHeader = true;
                        row = -1;
                    }
                    else if (row == itemsInCurrentSection - 1)
                    {
                        isFooter = true;
                        row = -1;
                    }
                    else
                    {
                        isHeader = false;
                        row = row - 1;
                    }

                    return true;
                }

                itemCount += itemsInCurrentSection;
            }

            // Reached only for positions before 0 or at or past the total count, and callers get
            // false with section and row both -1.
            section = -1;
            row = -1;

            return false;
        }

        public int GetAdapterPositionForSectionHeader(int section)
        {
            return GetAdapterPositionOfSection(section);
        }

        /// <summary>
        /// Row r sits just after the section's header. With counts [2, 3], section 1 row 2 is at 4
        /// + 1 + 2 = 7.
        /// </summary>
        public int GetAdapterPositionForSectionAndRow(int section, int row)
        {
            var adapterPosition = GetAdapterPositionOfSection(section);
            return adapterPosition + 1 + row;
        }

        public int GetAdapterPositionForSectionFooter(int section)
        {
            var adapterPosition = GetAdapterPositionOfSection(section);
            // The footer follows all cached rows. For section 1 with 3 rows it is at 4 + 1 + 3 =
            // 8.
            return adapterPosition + 1 + _cachedSectionRowCounts[section];
        }
        #endregion

        #region Raising Notifications

        /// <summary>
        /// Recomputes the cache after the new source is stored, since GetRowsInSection reads
        /// ItemsSource.
        /// </summary>
        protected override void SetItemsSource(IEnumerable value)
        {
            base.SetItemsSource(value);
            CalculateCachedSectionRowCounts();
        }

        /// <summary>
        /// Maps changes of the flat ItemsSource onto section 0 rows, offset past the header. Reset
        /// and any other action fall back to a full refresh. The cache is recalculated at the end
        /// even where a Notify method has already done so.
        /// </summary>
        public override void NotifyDataSetChanged(NotifyCollectionChangedEventArgs e)
        {
            // For now, we need to implement all RecyclerView.IAdapter notification methods in order to be able to
            // re-calculate _cachedSectionRowCounts.
            
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    NotifyRowsInserted(0, e.NewStartingIndex, e.NewItems.Count);
                    break;
                case NotifyCollectionChangedAction.Move:
                    // Moves take their count from OldItems and go through the per-row move
                    // notifications.
                    NotifyRowsMoved(0, e.OldStartingIndex, e.NewStartingIndex, e.OldItems.Count);
                    break;
                case NotifyCollectionChangedAction.Replace:
                    NotifyRowsChanged(0, e.NewStartingIndex, e.NewItems.Count);
                    break;
                case NotifyCollectionChangedAction.Remove:
                    NotifyRowsRemoved(0, e.OldStartingIndex, e.OldItems.Count);
                    break;
                default:
                    base.NotifyDataSetChanged();
                    break;
            }

            CalculateCachedSectionRowCounts();
        }

        public void NotifySectionInserted(int section)
        {
            // The start position comes from the earlier sections, whose cached counts are
            // unchanged. The inserted range is 2 plus the section's current row count, so 3 rows
            // announce 5 items.
            var adapterPosition = GetAdapterPositionOfSection(section);
            // 1 for header, 1 for footer, rows for section
            base.NotifyItemRangeInserted(adapterPosition, 1 + GetRowsInSection(section) + 1);
            CalculateCachedSectionRowCounts();
        }

        public void NotifySectionCleared(int section)
        {
            // Uses the cached count, meaning the rows held before the clear, because the live
            // count may already be zero. The header and footer items stay.
            var rowCount = _cachedSectionRowCounts[section];
            NotifyRowsRemoved(section, 0, rowCount);

            CalculateCachedSectionRowCounts();
        }

        public void NotifyRowsInserted(int section, int firstInsertIndex, int count)
        {
            var adapterPosition = GetAdapterPositionOfSection(section);
            // Notifies before recalculating. An insert does not change the cached counts of
            // earlier sections, so the section start is still right. Inserting at row index 1 of
            // section 0 announces adapter position 0 + 1 + 1 = 2.
            base.NotifyItemRangeInserted(adapterPosition + /* header */ 1 + firstInsertIndex, count);
            CalculateCachedSectionRowCounts();
        }

        public void NotifyRowsMoved (int section, int firstOldRowIndex, int firstNewRowIndex, int count)
        {
            var adapterPosition = GetAdapterPositionOfSection(section);
            var fromAdapterPosition = adapterPosition + 1 + firstOldRowIndex;
            var toAdapterPosition = adapterPosition + 1 + firstNewRowIndex;

            // Each row is announced as its own single move. The cache is not recalculated because
            // a move leaves the row counts unchanged.
            for (var rowIndex = 0; rowIndex < count; rowIndex++)
                base.NotifyItemMoved(fromAdapterPosition + rowIndex, toAdapterPosition + rowIndex);
        }

        public void NotifyRowsChanged(int section, int firstChangeIndex, int count)
        {
            var adapterPosition = GetAdapterPositionOfSection(section);
            // A change leaves the row counts as they are, so the cache is not recalculated.
            base.NotifyItemRangeChanged(adapterPosition + /* header */ 1 + firstChangeIndex, count);
        }

        public void NotifyRowsRemoved(int section, int firstRemoveIndex, int count)
        {
            var adapterPosition = GetAdapterPositionOfSection(section);
            base.NotifyItemRangeRemoved(adapterPosition + /* header */ 1 + firstRemoveIndex, count);
            CalculateCachedSectionRowCounts();
        }

        public void NotifyAllDataChanged()
        {
            // Parameterless base refresh, followed by a cache rebuild so ItemCount matches the
            // refreshed data.
            base.NotifyDataSetChanged();
            CalculateCachedSectionRowCounts();
        }

        #endregion

        private void SetItemViewVisibilityToGoneForNullItem(RecyclerView.ViewHolder holder, object item)
        {
            if (item == null)
                holder.ItemView.Visibility = ViewStates.Gone;
            else
                holder.ItemView.Visibility = ViewStates.Visible;
        }

        /// <summary>
        /// Sum of the flat lengths of all earlier sections, so section 0 always starts at 0.
        /// </summary>
        private int GetAdapterPositionOfSection(int section)
        {
            var adapterPosition = 0;
            for (var sectionIndex = 0; sectionIndex < section; sectionIndex++)
                adapterPosition += GetAdapterItemCountOfSection(sectionIndex);

            return adapterPosition;
        }

        private int GetAdapterItemCountOfSection(int section)
        {
            // Header plus cached rows plus footer.
            return 1 + _cachedSectionRowCounts[section] + 1;
        }

        protected void CalculateCachedSectionRowCounts()
        {
            // Rebuilt from scratch so the list length follows any change in the Sections count.
            _cachedSectionRowCounts.Clear();
            for (var sectionIndex = 0; sectionIndex < Sections; sectionIndex++)
                _cachedSectionRowCounts.Add(GetRowsInSection(sectionIndex));
        }
    }
}
