/*
 * Adds to the sectioned adapter a lookup of a section's view item by its zero-based index.
 */
using System.Linq;
using QuasaDex.MvvmCross.Core;

namespace QuasaDex.MvvmCross.Droid
{
    public partial class NMSectionedRecyclerViewAdapter<TSectionViewItem>
        where TSectionViewItem : NMSectionViewItem
    {
        protected TSectionViewItem GetSectionItemAt(int section)
        {
            return ViewItems.ElementAt(section);
        }
    }
}
