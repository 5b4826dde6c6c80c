/*
 * View model for an overlay that, when closed, records in user preferences that it was shown and
 * then closes itself; customer services pass to the base class.
 */
using MvvmCross.Core.ViewModels;

namespace ObriVex.Core
{
	public class GlobalAppOverlayViewModel : AbstractCustomerInfoViewModel
    {
		private readonly IUserPreferencesService _userPreferencesService;

		public GlobalAppOverlayViewModel(
			IUserPreferencesService userPreferencesService,
			IExceptionReportingService exceptionReportingService,
			ICustomerProcessService customerProcessService
		) : base(exceptionReportingService, customerProcessService)
		{
			_userPreferencesService = userPreferencesService;
		}

        /// <summary>
        /// A new MvxCommand is built on each read of this property.
        /// </summary>
        public IMvxCommand CloseCommand { get { return new MvxCommand(() =>
				{
					_userPreferencesService.DidShowNewGlobalAppOverlay = true;

					this.Close(this);
				}); } }
    }
}
