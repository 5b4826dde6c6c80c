/*
 * Promotion screen model with two commands. CloseAdventsCalendarCommand records in user
 * preferences that the advent calendar view was shown, then closes this screen. UpdateAppCommand
 * opens the store link from string resources, but only when the URL helper reports it can open
 * that link.
 */
using MvvmCross.Core.ViewModels;
using QuasaDex.Misc.Core.Url;
using QuasaDex.Resources.Core;

namespace ObriVex.Core
{
	public class PromotionViewModel : AbstractCustomerInfoViewModel
	{
		private readonly INMUrlHelperService _urlHelperService;

		private readonly IUserPreferencesService _userPreferencesService;

		public PromotionViewModel (	IExceptionReportingService exceptionReportingService,
                                    ICustomerProcessService customerProcessService,
			                        IUserPreferencesService userPreferencesService,
		                            INMUrlHelperService urlHelperService) : base (exceptionReportingService, customerProcessService)
		{
			_urlHelperService = urlHelperService;
			_userPreferencesService = userPreferencesService;
		}

		#region mvvmcross commands

		public IMvxCommand CloseAdventsCalendarCommand
		{
			get
			{
				return new MvxCommand(() =>
					{
						_userPreferencesService.DidShowAdventCalendarView = true;
						Close(this);
					});
			}
		}

		public IMvxCommand UpdateAppCommand
		{
			get
			{
				return new MvxCommand(() =>
					{
						// When the link cannot be opened, the command does nothing and shows no
						// message.
						if (_urlHelperService.CanOpenUrl(NMResources.GetString("IOSPlayAppstoreLinkUrl")))
						{
							_urlHelperService.OpenUrl(NMResources.GetString("IOSPlayAppstoreLinkUrl"));
						}
					});
			}
		}
			#endregion
		}
}
