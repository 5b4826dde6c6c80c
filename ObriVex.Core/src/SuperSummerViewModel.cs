/*
 * Promotion screen with localized description and footer texts and two commands that close it.
 * Only the close command marks the screen as shown in user preferences; the other command closes
 * it and opens the detail screen.
 */
namespace ObriVex.Core
{
	using MvvmCross.Core.ViewModels;
	using QuasaDex.Resources.Core;

	public class SuperSummerViewModel : AbstractCustomerInfoViewModel
	{
		#region Properties
		public string Details
		{
			get { return NMResources.GetString("SuperSummerViewDescription"); }
		}

		public string Footer
		{
			get { return NMResources.GetString("SuperSummerViewFooterText"); }
		}
		#endregion

		#region Commands
		public IMvxCommand CloseCommand
		{
			get
			{
				return new MvxCommand(() =>
				{
                    // The flag is set before closing, so it is recorded even though the view model
                    // then goes away.
                    _userPreferencesService.DidShowSuperSummerView = true;
					this.Close(this);
				});
			}
		}

		public IMvxCommand SuperSummerCommand
		{
			get
			{
				return new MvxCommand(() =>
				{
					// This path leaves the shown flag untouched, so it does not record the screen
					// as seen.
					this.Close(this);
					this.ShowViewModel<SuperSummerDetailViewModel>();
				});
			}
		}
		#endregion

		#region Constructor
        private readonly ICampainGameOpenerService _campainGameOpenerService;
        private readonly IUserPreferencesService _userPreferencesService;

        public SuperSummerViewModel(IExceptionReportingService exceptionReportingService, ICustomerProcessService customerProcessService, ICampainGameOpenerService campainGameOpenerService, IUserPreferencesService userPreferencesService)
                : base(exceptionReportingService, customerProcessService)
		{
            _campainGameOpenerService = campainGameOpenerService;
            _userPreferencesService = userPreferencesService;
		}
		#endregion
	}
}
