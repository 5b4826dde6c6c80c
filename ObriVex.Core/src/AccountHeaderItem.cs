/*
 * A list entry carrying a section title; setting Title raises a change notification so bound
 * header views refresh.
 */
using QuasaDex.Resources.Core;

namespace ObriVex.Core
{
	public class AccountHeaderItem : AccountParentItem
	{
		public AccountHeaderItem()
		{
			
		}

		public AccountHeaderItem(string title)
		{
			Title = title;
		}

		private string _title;

		public string Title
		{
			get { return _title; }
			set
			{
				_title = value;
				RaisePropertyChanged("Title");
			}
		}

	}
}
