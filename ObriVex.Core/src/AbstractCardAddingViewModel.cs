/*
 * Shared view model for loyalty-card adding screens. The submit command sends CardNumber to the
 * loyalty account service and, on success, opens a success screen chosen by platform and
 * HasPlasticCard; known failures lead to other screens or set HasError. Setting HasError to true
 * starts a four-second timer that clears it again. While a submission or a pending reset is under
 * way, the command's can-execute check returns false. Subclasses override HasPlasticCard and
 * HasError to raise extra notifications.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using QuasaDex.Misc.Core;
using QuasaDex.Misc.Core.Device;

namespace ObriVex.Core
{
    public abstract class AbstractCardAddingViewModel : LUViewModel
    {
		private readonly ILoyalityAccountProcessService _loyalityAccountProcessService;
		private readonly IExceptionReportingService _exceptionReportingServices;

		public AbstractCardAddingViewModel(ILoyalityAccountProcessService loyalityAccountProcessService, 
			IExceptionReportingService exceptionReportingServices)
		{
			_loyalityAccountProcessService = loyalityAccountProcessService;
			_exceptionReportingServices = exceptionReportingServices;
		}
        
        private bool _hasPlasticCard;
        public virtual bool HasPlasticCard
        {
			get => _hasPlasticCard; 
			set
			{
				_hasPlasticCard = value;
                RaisePropertyChanged(() => HasPlasticCard);
            }
        }

		private string _cardNumber;
        public string CardNumber
        {
			get => _cardNumber; 
			set
			{
				_cardNumber = value;
                RaisePropertyChanged(() => CardNumber);
            }
        }

		private bool _hasError; 
		public virtual bool HasError
        {
			get => _hasError; 
			set
			{
				_hasError = value;
				RaisePropertyChanged(() => HasError);

				// Only true schedules a reset, so the reset's own assignment of false does not
				// start another one.
				if(_hasError){
					ScheduleErrorReset();
				}
			}
        }

		/// <summary>
		/// True from the start of OnCardSubmitClicked until its finally block runs.
		/// </summary>
		private bool IsSubmittingCardNumber
        {
            get;
            set;
        }

        private bool IsErrorResetScheduled => _errorResetCancellationTokenSource != null;

		/// <summary>
		/// Non-null while a reset delay is pending; the submit command's can-execute check reads
		/// it.
		/// </summary>
		private CancellationTokenSource _errorResetCancellationTokenSource;
        
		public IMvxCommand SubmitCardNumberCommand
		{
            // A new command is built on each read; the false argument disallows concurrent
            // executions of that command.
            get => new MvxAsyncCommand(
                 OnCardSubmitClicked, () => !IsSubmittingCardNumber && !IsErrorResetScheduled, false     
             ); 
        }

		private async Task OnCardSubmitClicked()
		{
			// Set before the try so the finally block always clears it, whichever branch ends the
			// submission.
			IsSubmittingCardNumber = true;

			try
			{
                IsLoading = true;

				await _loyalityAccountProcessService.AddCard(
					new LoyalityCard
					{
						UniqueName = CardNumber
				    });

				INMDeviceInfoService deviceInfoService = Mvx.Resolve<INMDeviceInfoService>();
				if(deviceInfoService.Platform == NMPlatform.iOS){
                    ShowViewModel<SuccessViewModel>(new { successType = HasPlasticCard ? LUMSuccessType.AssociateCardsWithPlastic : LUMSuccessType.AssociateCardsWithoutPlastic });
				}else{
					ShowViewModel<SuccessViewModelAndroid>(new { successType = HasPlasticCard ? LUMSuccessType.AssociateCardsWithPlastic : LUMSuccessType.AssociateCardsWithoutPlastic });
				}
			}
			catch(LoyalityCardAlreadyRegisteredException)
			{
				// This exception derives from InvalidLoyaltyCardNumberException, so its catch must
				// stay above the base one; C# rejects a derived catch placed after its base.
				ShowViewModel<CardAlreadyInUseViewModel>();
			}
            catch(InvalidLoyaltyCardNumberException)
			{
				HasError = true;
			}
			catch (YearlyLimitReachedException)
			{
				ShowViewModel<CardReplacementNotAllowedViewModel>();
			}
			catch (Exception exception)
			{
				// Any other failure is only reported; no navigation happens, and finally still
				// clears both flags.
				_exceptionReportingServices.ReportException(exception);
			}
			finally
			{
                IsSubmittingCardNumber = false;
                IsLoading = false;
			}
		}

		private async void ScheduleErrorReset()
        {
			// Cancels a pending reset so the delay starts again from this error.
			if(_errorResetCancellationTokenSource != null){
				_errorResetCancellationTokenSource.Cancel();
			}

			_errorResetCancellationTokenSource = new CancellationTokenSource();

			try
			{
				await Task.Delay(4000, _errorResetCancellationTokenSource.Token);
				HasError = false;
			}
			catch (OperationCanceledException)
			{}
			finally
			{
				// Clearing the source lets the submit command's can-execute check pass again.
				_errorResetCancellationTokenSource = null;
			}
        }
    }
}
