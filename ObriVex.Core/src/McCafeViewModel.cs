/*
 * Detail screen that shows the same localized texts as its overlay, with a close command and a
 * coupon command that navigates to rewards in a platform-specific way.
 */
namespace ObriVex.Core
{
	using MvvmCross.Core.ViewModels;
	using MvvmCross.Platform;
	using QuasaDex.Misc.Core;
	using QuasaDex.Misc.Core.Device;
	using QuasaDex.Resources.Core;

	public class McCafeViewModel : AbstractCustomerInfoViewModel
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
		/// The command is rebuilt on each property read, and it resolves the device info service
		/// only when it runs.
		/// </summary>
		public IMvxCommand CouponCommand
		{
			get
			{
				return new MvxCommand(() =>
				{
					// On iOS, rewards are reached through the deals host with its rewards child
					// preselected; on every other platform, the rewards view model is shown
					// directly.
					if (Mvx.Resolve<INMDeviceInfoService>().Platform == NMPlatform.iOS)
					{
						ShowViewModel<DealsHostViewModel>(new { selectedChildViewModelType = DealsHostViewModel.ChildViewModelType.Rewards });
					}
					else
					{
						ShowViewModel<RewardsViewModel>();
					}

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

		public McCafeViewModel(IUserPreferencesService userPreferencesService, IExceptionReportingService exceptionReportingService, ICustomerProcessService customerProcessService)
			: base(exceptionReportingService, customerProcessService)
		{
			_userPreferencesService = userPreferencesService;
		}
		#endregion
	}
}
