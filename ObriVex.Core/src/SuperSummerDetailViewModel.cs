/*
 * Detail screen with a bindable list of items, a localized title and a close command. The campaign
 * service field is protected, so derived classes can reach it.
 */
namespace ObriVex.Core
{
	using System.Collections.Generic;

	using MvvmCross.Core.ViewModels;
	using QuasaDex.Resources.Core;

	public class SuperSummerDetailViewModel : AbstractCustomerInfoViewModel
	{
		#region Properties
		/// <summary>
		/// Null until Items is assigned; each assignment raises a change notification by property
		/// name.
		/// </summary>
		private IList<SuperSummerViewItem> _items;
		public IList<SuperSummerViewItem> Items
		{
			get
			{
				return _items;
			}
			set
			{
				_items = value;
				RaisePropertyChanged("Items");
			}
		}

		public IMvxCommand CloseCommand
		{
			get
			{
				// Closes without touching user preferences.
				return new MvxCommand(() =>
				{
					this.Close(this);
				});
			}
		}

		public string Title
		{
			get { return NMResources.GetString("SuperSummerDetailTitle"); }
		}
		#endregion

		#region Constructor
		protected readonly ICampainService _campainService;

		public SuperSummerDetailViewModel(IExceptionReportingService exceptionReportingService, ICustomerProcessService customerProcessService, ICampainService campainService)
                : base(exceptionReportingService, customerProcessService)
		{
			_campainService = campainService;
		}
		#endregion
	}
}
