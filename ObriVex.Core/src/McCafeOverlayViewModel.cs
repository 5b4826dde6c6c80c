/*
 * Overlay screen with localized texts. Starting it records in user preferences that it has been
 * shown, and its commands either close it or close it and open the detail screen.
 */
namespace ObriVex.Core
{
	using MvvmCross.Core.ViewModels;
	using QuasaDex.Resources.Core;

	public class McCafeOverlayViewModel : AbstractCustomerInfoViewModel
	{
		#region Properties
		public string ScreenTitle
		{
			get { return NMResources.GetString("McCafeViewModelScreenTitle"); }
		}

		public string Title
		{
			get { return NMResources.GetString("McCafeViewModelTitle"); }
		}

		public string SubTitle
		{
			get { return NMResources.GetString("McCafeViewModelSubTitle"); }
		}
		#endregion

		#region Commands
		/// <summary>
		/// The flag is set at start rather than on close, so the overlay counts as shown even if
		/// the user never taps a button.
		/// </summary>
		override public void Start()
		{
			base.Start();
			_userPreferencesService.DidShowMcCafeView = true;
		}

		public IMvxCommand McCafeCommand
		{
			get
			{
				// Closes this overlay before navigating to the detail view model.
				return new MvxCommand(() =>
				{
					this.Close(this);
					ShowViewModel<McCafeViewModel>();
				});
			}
		}

		public IMvxCommand CloseCommand
		{
			get
			{
				return new MvxCommand(() =>
				{
					this.Close(this);
				});
			}
		}
		#endregion

		#region Constructor
		private readonly IUserPreferencesService _userPreferencesService;

		public McCafeOverlayViewModel(IUserPreferencesService userPreferencesService, IExceptionReportingService exceptionReportingService, ICustomerProcessService customerProcessService)
			: base(exceptionReportingService, customerProcessService)
		{
			_userPreferencesService = userPreferencesService;
		}
		#endregion
	}
}
