/*
 * Builds the account menu for the current customer and routes taps on it to other screens.
 * Whenever customer info is updated, the name is announced again and the item list is rebuilt. The
 * list differs by platform, since iOS gets a header row first, and by whether the notifications
 * entry is hidden. AccountSettingsCommand turns the tapped row's position back into a fixed screen
 * number from 0 to 7 by undoing those two shifts. AccountViewItem is the row model: it holds a
 * title and an icon resource and raises change notifications for both.
 */
using System;
using System.Collections.Generic;
using System.Text;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using QuasaDex.Misc.Core;
using QuasaDex.Misc.Core.Device;
using QuasaDex.Resources.Core;

namespace ObriVex.Core
{
	public class AccountViewModel : AbstractCustomerInfoViewModel
	{
		private readonly ISharingService _sharingService;
		private readonly INMDeviceInfoService _deviceInfoService;
		private readonly IBackendUrlService _backendUrlService;
		private readonly ISnowFlakeService _snowFlakeService;
		private readonly INotificationSettingsService _notificationSettingsService;
		private Customer _customer;
		private IList<AccountParentItem> _items;

		public string Name
		{
			get
			{
				return Customer?.FullName;
			}
		}

		public IList<AccountParentItem> Items
		{
			get
			{
				return _items;
			}
			set
			{
				_items = value;
				RaisePropertyChanged(() => Items);
			}
		}

		public bool ShouldShowSnowFlakes
		{
			get
			{
				return _snowFlakeService.ShouldShowSnowFlakes();
			}
		}

		public AccountViewModel(IExceptionReportingService exceptionReportingService, ICustomerProcessService customerProcessService, ISharingService sharingService, INMDeviceInfoService deviceInfoService, IBackendUrlService backendUrlService, ISnowFlakeService snowFlakeService, INotificationSettingsService notificationSettingsService)
			: base(exceptionReportingService, customerProcessService)
		{
			_sharingService = sharingService;
			_deviceInfoService = deviceInfoService;
			_backendUrlService = backendUrlService;
			_snowFlakeService = snowFlakeService;
			_notificationSettingsService = notificationSettingsService;
		}

		public IMvxCommand AccountSettingsCommand
		{
			get
			{
				return new MvxCommand<AccountParentItem>((parent) =>
				{
					var tmpItem = parent as AccountViewItem;
					// Taps on rows that are not AccountViewItem do nothing.
					if (tmpItem == null)
					{
						return;
					}

					var tmpIndex = Items.IndexOf(tmpItem);

					// Maps the list position to a screen number: 0 profile, 1 cards, 2 settings, 3
					// FAQ, 4 email, 5 terms, 6 imprint, 7 privacy. On iOS the header at position 0
					// shifts every row down by one, so positions drop by one. The exception is
					// when notifications are hidden and the row comes after the card entry: there
					// the missing notifications row cancels the header shift. Example: on iOS with
					// notifications hidden, Help sits at 3 and stays 3, which opens the FAQ.
					if (_deviceInfoService.Platform == NMPlatform.iOS)
					{
						tmpIndex =
							(_notificationSettingsService.ShouldHideNotificationsSettings && tmpIndex > 2) ? tmpIndex : tmpIndex - 1;
					}
					else
					{
						// Without a header, positions already match until notifications are
						// hidden. Then every row from position 2 onward moves up by one. Example:
						// Help at 2 becomes 3, which opens the FAQ.
						tmpIndex =
							(_notificationSettingsService.ShouldHideNotificationsSettings && tmpIndex >= 2) ? tmpIndex + 1 : tmpIndex;
					}

					if (tmpIndex == 0)
					{
						ShowViewModel<ProfileViewModel>();
					}
					else if (tmpIndex == 1)
					{
						ShowViewModel<CardManagementViewModel>();
					}
					else if (tmpIndex == 2)
					{
						ShowViewModel<SettingsViewModel>();
					}
					else if (tmpIndex == 3)
					{
						ShowViewModel<FaqViewModel>(new
						{
							url = _backendUrlService.FaqUrl
						});
					}
					else if (tmpIndex == 4)
					{
						PresentEmailComposer();
					}
					else if (tmpIndex == 5)
					{
						ShowViewModel<TermsOfServiceViewModel>();
					}
					else if (tmpIndex == 6)
					{
						ShowViewModel<ImprintViewModel>();
					}
					else if (tmpIndex == 7)
					{
						ShowViewModel<PrivacyViewModel>();
					}
				});
			}
		}

		protected override void OnCustomerInfoUpdated()
		{
			base.OnCustomerInfoUpdated();
			RaisePropertyChanged(() => Name);

			// Rebuilt here so that the iOS header is created with the new Name.
			InitializeTableViewList();
		}

		private void InitializeTableViewList()
		{
			List<AccountParentItem> tmpItems = new List<AccountParentItem>();

			if (_deviceInfoService.Platform == NMPlatform.iOS)
			{
				tmpItems.Add(new AccountHeaderItem(Name));
			}

			tmpItems.Add(new AccountViewItem(NMResources.GetString("AccountViewModelSettings"), "ic_setting_yellow"));
			tmpItems.Add(new AccountViewItem(NMResources.GetString("AccountViewModelCard"), "ic_card_yellow"));

			// Leaving this row out moves every later row up by one, and AccountSettingsCommand
			// compensates for that. The row order here must stay in step with its index table.
			if (!_notificationSettingsService.ShouldHideNotificationsSettings)
			{
				tmpItems.Add(new AccountViewItem(NMResources.GetString("AccountViewModelNotifications"), "ic_notifications_yellow"));
			}


			tmpItems.Add(new AccountViewItem(NMResources.GetString("AccountViewModelHelp"), "ic_help_yellow"));
			tmpItems.Add(new AccountViewItem(NMResources.GetString("AccountViewModelContact"), "ic_headset_yellow"));
			tmpItems.Add(new AccountViewItem(NMResources.GetString("AccountViewModelAGB"), "ic_copyright_yellow"));
			tmpItems.Add(new AccountViewItem(NMResources.GetString("AccountViewModelImprint"), "ic_agb_yellow"));
			tmpItems.Add(new AccountViewItem(NMResources.GetString("AccountViewModelPrivacy"), "ic_account_password"));

			// The version row maps to screen number 8 in all four platform and notification cases,
			// so if it reaches the command no screen opens.
			tmpItems.Add(new AccountVersionViewItem());

			Items = tmpItems;
		}

		private void PresentEmailComposer()
		{
			try
			{
				// Only a missing email setup is caught and reported. Any other failure from
				// SendEmail propagates out of the command.
				_sharingService.SendEmail(NMResources.GetString("ContactRecipient"), NMResources.GetString("ContactSubject"), "");
			}
			catch (EmailNotSetException e)
			{
				Mvx.Resolve<IExceptionReportingService>().ReportException(e, true);
			}
		}
	}

	public class AccountViewItem : AccountParentItem
	{
		private string _title;
		private ImageResource _image;

		public AccountViewItem() { }

		public AccountViewItem(string title, string imageResourceName)
		{
			Title = title;
			Image = new ImageResource { ResourceName = imageResourceName };
		}

		public string Title
		{
			get
			{
				return _title;
			}
			set
			{
				_title = value;
				RaisePropertyChanged(() => Title);
			}
		}

		public ImageResource Image
		{
			get
			{
				return _image;
			}
			set
			{
				_image = value;
				RaisePropertyChanged(() => Image);
			}
		}
	}
}
