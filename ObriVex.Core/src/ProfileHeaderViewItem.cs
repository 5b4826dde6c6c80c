/*
 * Profile section header with a display value and a list of child profile items.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq.Expressions;
using MvvmCross.Core.ViewModels;

namespace ObriVex.Core
{
	public class ProfileHeaderViewItem : ProfileViewItem
	{
		private string _value;
		private IList<ProfileViewItem> _items;

		public ProfileHeaderViewItem()
		{
			// Starts with an empty ObservableCollection, so Items is not null at first; the setter
			// announces only the replacement of the whole list, not added items.
			Items = new ObservableCollection<ProfileViewItem>();
		}

		#region Properties

		public string Value
		{
			get
			{
				return _value;
			}
			set
			{
				_value = value;
				RaisePropertyChanged(() => Value);
			}
		}

		public IList<ProfileViewItem> Items
		{
			get
			{
				return _items;
			}
			set
			{
				_items = value;
				RaisePropertyChanged(() => Items);
			}
		}

		#endregion

	}
}
