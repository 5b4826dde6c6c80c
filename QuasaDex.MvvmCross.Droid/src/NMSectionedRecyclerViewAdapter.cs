/*
 * Shows a sequence of section view items in the base adapter's sectioned layout: each item's
 * Header, Items and Footer become one section's header, rows and footer. It subscribes to each
 * section's PropertyChanged and, when Items raises collection changes, to those changes through a
 * weak subscription. Every event is translated into the matching base Notify call, so the cached
 * row counts stay current. Subscriptions are dropped for sections leaving the source, when the
 * source is replaced and on dispose.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using MvvmCross.Binding.ExtensionMethods;
using MvvmCross.Platform.WeakSubscription;
using QuasaDex.MvvmCross.Core;

namespace QuasaDex.MvvmCross.Droid
{
    public partial class NMSectionedRecyclerViewAdapter<TSectionViewItem>
        : NMBaseRecyclerViewAdapter
        where TSectionViewItem : NMSectionViewItem
    {
        /// <summary>
        /// Weak collection subscriptions keyed by section item, kept so they can be disposed when
        /// that section is unregistered.
        /// </summary>
        private IDictionary<object, IDisposable> _observableCollectionSubscriptions = new Dictionary<object, IDisposable>();

        /// <summary>
        /// Null when ItemsSource is not a sequence of TSectionViewItem.
        /// </summary>
        protected IEnumerable<TSectionViewItem> ViewItems
        {
            get { return ItemsSource as IEnumerable<TSectionViewItem>; }
        }

        protected override int Sections
        {
            get { return ViewItems.Count(); }
        }

        protected override int GetRowsInSection(int section)
        {
            return GetSectionItemAt(section).Items.Count();
        }

        protected override object GetItemForSectionHeader(int section)
        {
            return GetSectionItemAt(section).Header;
        }

        protected override object GetItemForSectionAndRow(int section, int row)
        {
            return GetSectionItemAt(section).Items.ElementAt(row);
        }

        protected override object GetItemForSectionFooter(int section)
        {
            return GetSectionItemAt(section).Footer;
        }

        /// <summary>
        /// Unsubscribes the old sections before the source is swapped, because ViewItems reads the
        /// current ItemsSource, and then subscribes the new ones.
        /// </summary>
        protected override void SetItemsSource(IEnumerable value)
        {
            UnregisterPropertyChangedEventsFromSections(ViewItems);

            base.SetItemsSource(value);

            RegisterPropertyChangedEventsForSections(ViewItems);
        }

        /// <summary>
        /// Handles changes to the list of sections itself. An Add announces a section insert at
        /// NewStartingIndex, and any other action refreshes everything. Removed sections are then
        /// unsubscribed and added ones subscribed. OldItems or NewItems may be null, and the
        /// helpers skip null.
        /// </summary>
        public override void NotifyDataSetChanged(NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    NotifySectionInserted(e.NewStartingIndex);
                    break;
                default:
                    NotifyAllDataChanged();
                    break;
            }

            UnregisterPropertyChangedEventsFromSections(e.OldItems);
            RegisterPropertyChangedEventsForSections(e.NewItems);
        }

        private void RegisterPropertyChangedEventsForSections(IEnumerable items)
        {
            if (items != null)
            {
                foreach (var item in items)
                {
                    var nmViewItem = item as NMSectionViewItem;
                    if (nmViewItem != null)
                    {
                        nmViewItem.PropertyChanged += OnSectionItemPropertyChanged;

                        var notifyCollectionChanged = nmViewItem.Items as INotifyCollectionChanged;
                        if (notifyCollectionChanged != null)
                            _observableCollectionSubscriptions[item] = notifyCollectionChanged.WeakSubscribe(OnSectionItemItemsCollectionChanged);
                    }
                }
            }
        }

        private void UnregisterPropertyChangedEventsFromSections(IEnumerable items)
        {
            if (items != null)
            {
                foreach (var item in items)
                {
                    var nmViewItem = item as NMSectionViewItem;
                    if (nmViewItem != null)
                    {
                        if (_observableCollectionSubscriptions.TryGetValue(nmViewItem, out var subscription))
                            subscription.Dispose();
                        _observableCollectionSubscriptions.Remove(nmViewItem);
                        nmViewItem.PropertyChanged -= OnSectionItemPropertyChanged;
                    }
                }
            }
        }

        protected virtual void OnSectionItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a change to the Items property triggers a full refresh. Other property changes
            // are ignored.
            if (e.PropertyName.Equals("Items"))
                NotifyAllDataChanged();
        }

        protected virtual void OnSectionItemItemsCollectionChanged(object sender, NotifyCollectionChangedEventArgs args)
        {
            // Finds the section whose Items collection raised the event, matching by reference,
            // and maps the change onto that section's rows. A Reset clears the section's cached
            // rows, so 3 cached rows in section 1 become a removal of the 3 positions after that
            // section's header. Move and any other action refresh everything.
            for (var i = 0; i < ViewItems.Count(); i++)
            {
                if (object.ReferenceEquals(GetSectionItemAt(i).Items, sender))
                {
                    switch (args.Action)
                    {
                        case NotifyCollectionChangedAction.Add:
                            NotifyRowsInserted(i, args.NewStartingIndex, args.NewItems.Count);
                            break;
                        case NotifyCollectionChangedAction.Replace:
                            NotifyRowsChanged(i, args.NewStartingIndex, args.NewItems.Count);
                            break;
                        case NotifyCollectionChangedAction.Remove:
                            NotifyRowsRemoved(i, args.OldStartingIndex, args.OldItems.Count);
                            break;
                        case NotifyCollectionChangedAction.Reset:
                            NotifySectionCleared(i);
                            break;
                        default:
                            NotifyAllDataChanged();
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Drops all section subscriptions before base disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                UnregisterPropertyChangedEventsFromSections(ViewItems);
            }

            base.Dispose(disposing);
        }
    }
}
