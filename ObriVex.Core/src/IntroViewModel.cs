/*
 * Builds the intro pager's content once, when the view model is constructed, and exposes two
 * commands for leaving the intro. Login opens the login screen directly. Registration first awaits
 * a reachability check, then picks its flow from the device platform. The platform decides both
 * the footer texts on the pages and which screens the commands open. Login and alert handling come
 * from the base class, which receives the shared services passed through the constructor.
 */
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using QuasaDex.Misc.Core;
using QuasaDex.Misc.Core.Alerts;
using QuasaDex.Misc.Core.Device;
using QuasaDex.Network.Core.Reachability;
using QuasaDex.Resources.Core;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ObriVex.Core
{
	/// <summary>
	/// Intro pager shown to logged-out users, with entry points to login and registration.
	/// </summary>
	public class IntroViewModel : AbstractLoginViewModel
	{
		/// <summary>
		/// Read at command time, so each tap checks the current platform value.
		/// </summary>
		readonly INMDeviceInfoService _deviceInfoService;
		readonly INMReachabilityService _reachabilityService;
		readonly IAdventCalendarService _adventCalendarService;


		/// <summary>
		/// Only assigning a new list raises PropertyChanged; adding to or removing from the
		/// existing list sends no notification to bindings.
		/// </summary>
		IList<IntroPageViewItem> _pages;
		public IList<IntroPageViewItem> Pages
		{
			get { return _pages; }
			set
			{
				_pages = value;
				RaisePropertyChanged(() => Pages);
			}
		}

		public IntroViewModel(INMAlertService alertService, ILoginProcessService loginProcessService, IExceptionReportingService exceptionReportingService, INMDeviceInfoService deviceInfoService, INMReachabilityService reachabilityService, IAdventCalendarService adventCalendarService, IPushSettingsSyncService pushSettingsSyncService, IAppVersionService appVersionService)
			: base(alertService, loginProcessService, exceptionReportingService, pushSettingsSyncService, appVersionService)
		{
			_deviceInfoService = deviceInfoService;
			_reachabilityService = reachabilityService;
			_adventCalendarService = adventCalendarService;
			// Called last in the constructor. It resolves the device service from the container
			// rather than reading the field, so it does not depend on the assignments above.
			InitializePages();
		}

		public IMvxCommand LoginCommand
		{
			get
			{
				// Each read of the property builds a new command instance, so two reads return
				// different objects.
				return new MvxCommand(() =>
					{
						// LoginCommand does nothing on other platforms.
						if (_deviceInfoService.Platform == NMPlatform.iOS)
						{
							ShowViewModel<LoginViewModel>();
						}
					});
			}
		}

		public IMvxCommand RegisterCommand
		{
			get
			{
				// The async command awaits the handler, so the reachability check finishes before
				// any navigation.
				return new MvxAsyncCommand(OnRegistrationCommandClicked);
			}
		}

		private async Task OnRegistrationCommandClicked()
		{
			// Registration is blocked with an alert when offline, before any registration screen
			// opens.
			if (!await _reachabilityService.IsInternetConnectionAvailableAsync())
			{
				// The alert service comes from the base class, and the button label is the literal
				// OK.
				_alertService.ShowInfoAlert(NMResources.GetString("RegisterStepNoInternetConnectionAvailableTitle"), NMResources.GetString("RegisterStepNoInternetConnectionAvailableMessage"), "OK");
				// Returning here leaves the user on the intro screen.
				return;
			}

			// iOS uses a step-by-step flow and other platforms use a hosted flow.
			if (_deviceInfoService.Platform == NMPlatform.iOS)
			{
				// The iOS flow starts at step one of the registration screens.
				ShowViewModel<RegisterStep1ViewModel>();
			}
			else
			{
				ShowViewModel<RegistrationHostViewModel>();
			}
		}

		private void InitializePages()
		{
			// Both platforms show five pages; only pages 2 and 3 differ, using footers with the
			// Droid suffix outside iOS.
			if (Mvx.Resolve<INMDeviceInfoService>().Platform == NMPlatform.iOS)
			{
				// Assigning through the property raises PropertyChanged while the object is still
				// being built.
				Pages = new List<IntroPageViewItem>()
				{
					new IntroPageViewItem()
					{
						// Pages 1, 4 and 5 set no Footer, so it keeps the item's default value.
						Header = NMResources.GetString("IntroViewModelPage1Header"),
						Image = Images.IntroPage1Image,
						AspectFittedImageMode = true
					},
					new IntroPageViewItem()
					{
						Header = NMResources.GetString("IntroViewModelPage2Header"),
						Footer = NMResources.GetString("IntroViewModelPage2Footer"),
						Image = Images.IntroPage2Image,
						AspectFittedImageMode = true
					},
					new IntroPageViewItem()
					{
						Header = NMResources.GetString("IntroViewModelPage3Header"),
						Footer = NMResources.GetString("IntroViewModelPage3Footer"),
						Image = Images.IntroPage3Image,
						AspectFittedImageMode = true
					},
					new IntroPageViewItem()
					{
						Header = NMResources.GetString("IntroViewModelPage4Header"),
						Image = Images.IntroPage4Image,
						AspectFittedImageMode = true
					},
					new IntroPageViewItem()
					{
						Header = NMResources.GetString("IntroViewModelPage5Header"),
						Image = Images.IntroPage5Image,
						AspectFittedImageMode = true
					},
				};
			}
			else {
				// The pages match the iOS list in order, headers and images, so page indexes line
				// up across platforms.
				Pages = new List<IntroPageViewItem>()
				{
					new IntroPageViewItem()
					{
						Header = NMResources.GetString("IntroViewModelPage1Header"),
						Image = Images.IntroPage1Image,
						AspectFittedImageMode = true
					},
					new IntroPageViewItem()
					{
						Header = NMResources.GetString("IntroViewModelPage2Header"),
						Footer = NMResources.GetString("IntroViewModelPage2FooterDroid"),
						Image = Images.IntroPage2Image,
						AspectFittedImageMode = true
					},
					new IntroPageViewItem()
					{
						Header = NMResources.GetString("IntroViewModelPage3Header"),
						Footer = NMResources.GetString("IntroViewModelPage3FooterDroid"),
						Image = Images.IntroPage3Image,
						AspectFittedImageMode = true
					},
					new IntroPageViewItem()
					{
						Header = NMResources.GetString("IntroViewModelPage4Header"),
						Image = Images.IntroPage4Image,
						AspectFittedImageMode = true
					},
					new IntroPageViewItem()
					{
						Header = NMResources.GetString("IntroViewModelPage5Header"),
						Image = Images.IntroPage5Image,
						AspectFittedImageMode = true
					},
				};
			}
		}
	}
}
