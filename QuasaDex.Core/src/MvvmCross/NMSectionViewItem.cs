/*
 * Bindable holder for one section of a grouped list, used by list adapters through property change
 * notification.
 */
using System.Collections;
using MvvmCross.Core.ViewModels;

namespace QuasaDex.MvvmCross.Core
{
    /// <summary>
    /// One section of a sectioned list: header, rows and footer.
    /// </summary>
    public class NMSectionViewItem : MvxNotifyPropertyChanged
    {
        private object _header;
        private IEnumerable _items;
        private object _footer;

        public object Header
        {
            get { return _header; }
            set
            {
                // Each setter raises the change on every assignment, even when the same value is
                // set again.
                _header = value;
                RaisePropertyChanged(nameof(Header));
            }
        }

        /// <summary>
        /// A plain IEnumerable, so rows of any type fit; replacing the collection raises a change,
        /// but edits inside it do not unless the collection notifies itself.
        /// </summary>
        public IEnumerable Items
        {
            get { return _items; }
            set
            {
                _items = value;
                RaisePropertyChanged(nameof(Items));
            }
        }

        public object Footer
        {
            get { return _footer; }
            set
            {
                _footer = value;
                RaisePropertyChanged(nameof(Footer));
            }
        }
    }
}
