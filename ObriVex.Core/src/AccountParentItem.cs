/*
 * An empty common base for account list entries that gives them property-change notification.
 */
using MvvmCross.Core.ViewModels;
using QuasaDex.Resources.Core;

namespace ObriVex.Core
{
	public class AccountParentItem: MvxNotifyPropertyChanged
	{
		public AccountParentItem ()
		{
		}

	}
}
