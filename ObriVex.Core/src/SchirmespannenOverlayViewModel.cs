/*
 * Overlay that, when closed, records in user preferences which of two variants was shown. The
 * variant is chosen by the prerelease flag that Init sets.
 */
namespace ObriVex.Core
{
    using MvvmCross.Core.ViewModels;
    using QuasaDex.Resources.Core;

    public class SchirmespannenOverlayViewModel : AbstractCustomerInfoViewModel
    {


		private bool _isPrerelease;

		public bool IsPrerelease {
			get { return _isPrerelease; }
			// Raises a change notification on every set, even when the value is unchanged.
			set { _isPrerelease = value; RaisePropertyChanged(() => IsPrerelease); }
		}

        /// <summary>
        /// Init receives the navigation parameter; with isPrerelease true, closing sets the
        /// prerelease flag instead of the regular one.
        /// </summary>
        public void Init (bool isPrerelease)
        {
			this.IsPrerelease = isPrerelease;
        }

		public IMvxCommand CloseCommand
		{
			get
			{
				return new MvxCommand(() =>
				{
					if (IsPrerelease) {
						_userPreferencesService.DidShowSchirmespannenPrerelease = true;
					} else {
						_userPreferencesService.DidShowSchirmespannen = true;
					}

					this.Close(this);
				});
			}
		}

		#region Constructor
		private readonly IUserPreferencesService _userPreferencesService;

		public SchirmespannenOverlayViewModel(IUserPreferencesService userPreferencesService, IExceptionReportingService exceptionReportingService, ICustomerProcessService customerProcessService)
			: base(exceptionReportingService, customerProcessService)
		{
            _userPreferencesService = userPreferencesService;
		}
		#endregion
    }
}
