/*
 * View model for editing the customer's first and last name, both filled by Init from navigation.
 * Save requires both names to be non-empty; otherwise it shows an alert and makes no service call.
 * It then calls UpdateCustomerName and, only if that succeeds, shows SuccessViewModel with
 * NameEdit, closing itself on phones. A failed update is reported by the inner catch, which
 * returns early. The outer catch reports anything else, and finally always clears IsLoading.
 * EditSurname is only stored and notified here.
 */
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using QuasaDex.Misc.Core;
using QuasaDex.Misc.Core.Alerts;
using QuasaDex.Misc.Core.Device;
using QuasaDex.Resources.Core;
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace ObriVex.Core
{
    /// <summary>
    /// EditAccountNameViewModel is the view model for editing name.
    /// </summary>
    public class EditAccountNameViewModel : LUViewModel
    {
        private readonly ICustomerProcessService _customerProcessService;
        private readonly IExceptionReportingService _exceptionReportingService;
        private string _firstName;
        private string _lastName;
        private bool _hasError;
        private bool _editSurname;

        /// <summary>
        /// Gets or sets FirstName.
        /// </summary>
        public string FirstName
        {
            get
            {
                return _firstName;
            }
            set
            {
                _firstName = value;
                RaisePropertyChanged("FirstName");
            }
        }

        /// <summary>
        /// Gets or sets LastName.
        /// </summary>
        public string LastName
        {
            get
            {
                return _lastName;
            }
            set
            {
                _lastName = value;
                RaisePropertyChanged("LastName");
            }
        }

        /// <summary>
        /// Gets or sets HasError.
        /// </summary>
        public bool HasError
        {
            get
            {
                return _hasError;
            }
            set
            {
                _hasError = value;
                RaisePropertyChanged("HasError");
            }
        }

        /// <summary>
        /// Gets or sets Edit Last Name.
        /// </summary>
        public bool EditSurname
        {
            get
            {
                return _editSurname;
            }
            set
            {
                _editSurname = value;
                RaisePropertyChanged("EditSurname");
            }
        }

        /// <summary>
        /// EditAccountNameViewModel Constructor.
        /// </summary>
        public EditAccountNameViewModel(ICustomerProcessService customerProcessService, IExceptionReportingService exceptionReportingService)
        {
            _customerProcessService = customerProcessService;
            _exceptionReportingService = exceptionReportingService;
        }

        /// SaveCommand is a IMvxCommand called when save is clicked.
		public IMvxCommand SaveCommand
		{
			get
			{
				// A new command is created on each read. Unlike the email editor, it is not
				// cached.
				return new MvxAsyncCommand(OnSaveCommandClicked);
			}
		}

		public void Init(string firstName, string lastName, bool editSurname)
		{
			FirstName = firstName;
			LastName = lastName;
			EditSurname = editSurname;
		}

		private async Task OnSaveCommandClicked()
		{
			try
			{
				// Null or empty fails this test, but whitespace-only names pass and are sent to
				// the service.
				if (!string.IsNullOrEmpty(FirstName) && !string.IsNullOrEmpty(LastName))
				{
					IsLoading = true;
                    // A failed update is reported here and the screen stays.
                    try
                    {
                        await _customerProcessService.UpdateCustomerName(FirstName, LastName);
                    }
                    catch (Exception ex)
                    {
                        _exceptionReportingService.ReportException(ex);
                        // Returning from inside the outer try still runs its finally, so IsLoading
                        // is reset even after a failed update.
                        return;
                    }
                    ShowViewModel<SuccessViewModel>(new { successType = LUMSuccessType.NameEdit });
					if (Mvx.Resolve<INMDeviceInfoService>().FormFactor == NMFormFactor.Phone)
					{
						Close(this);
					}
				}
				else
				{
					// The alert service is resolved from the container at call time rather than
					// injected, so it must be registered before Save is used.
					Mvx.Resolve<INMAlertService>().ShowInfoAlert(NMResources.GetString("EditAccountNameViewAlertTitle"), NMResources.GetString("EditAccountNameViewAlertMessage"), "OK");
				}
			}
			catch (Exception e)
			{
				// Catches failures after the update, such as navigation, container resolution or
				// the alert call.
				_exceptionReportingService.ReportException(e);
			}
			finally
			{
				IsLoading = false;
			}
		}
    }
}
