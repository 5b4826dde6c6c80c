/*
 * Profile row shown as a button with a text value; Command is a plain auto-property that raises no
 * change notification, unlike Value.
 */
using System.Linq.Expressions;
using MvvmCross.Core.ViewModels;
using System.Windows.Input;

namespace ObriVex.Core
{
	public class ProfileViewButtonViewItem : ProfileViewItem
	{
		private string _value;

		public ProfileViewButtonViewItem()
		{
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

		public ICommand Command
		{
			get;
			set;
		}

		#endregion

	}
}
