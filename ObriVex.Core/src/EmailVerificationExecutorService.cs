/*
 * Handles email confirmation deep links. A path containing /confirm/ followed by a token is
 * accepted, and the token is taken from the component after "confirm". A background task confirms
 * the address, tries to log in and opens the home or intro screen. Already-verified and
 * invalid-request errors open the expired-verification screen, and any other exception is
 * reported. Without a token nothing runs and a completed task is returned.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;

namespace ObriVex.Core
{
    public class EmailVerificationExecutorService : MvxNavigatingObject, IDeepLinkExecutorService
    {
		private readonly IRegistrationProcessService _registrationProcessService;
		private readonly ILoginProcessService _loginProcessService;
        private readonly IExceptionReportingService _exceptionReportingService;

		public EmailVerificationExecutorService(IRegistrationProcessService registrationProcessService, 
                                                ILoginProcessService loginProcessService,
                                                IExceptionReportingService exceptionReportingService)
		{
			_registrationProcessService = registrationProcessService;
			_loginProcessService = loginProcessService;
            _exceptionReportingService = exceptionReportingService;
		}

		public bool CanExecuteDeepLink(IList<string> pathComponents)
		{
			// Components are joined with a leading slash, e.g. ["confirm","abc"] gives
			// "/confirm/abc"; the pattern is not anchored, so it can match anywhere in the path.
			var path = "/" + string.Join("/", pathComponents);
			return Regex.IsMatch(path, "/confirm/([^/]+)");
		}

		public Task ExecuteDeepLink(NMDeepLink deepLink, string host, IList<string> pathComponents)
		{
			var confirmationToken = ExtractConfirmationToken(pathComponents);

			if (confirmationToken != null)
			{
				// The returned task completes after confirmation, login and navigation; the
				// catches below keep these exceptions from faulting it.
				return Task.Run(async () => {
					try
					{
						var customer = await _registrationProcessService.ConfirmEmailAddress(confirmationToken);
						// A null customer opens the intro screen without any login attempt.
						if(customer == null)
						{
							ShowViewModel<IntroViewModel>();
							return;
						}
							
						// Login is attempted only after the address was confirmed.
						var didLoginSuccessfully = await _loginProcessService.TryToLogin();
						if(didLoginSuccessfully)
						{
							ShowViewModel<HomeRootViewModel>();
						}
                        else
						{
							ShowViewModel<IntroViewModel>();
						}
						
					}
					catch (EmailAddressAlreadyVerifiedException) 
                    {
						// An already-verified address and an invalid request both lead to the same
						// expired screen.
						ShowViewModel<RegisterEmailVerificationExpiredViewModel>();
					}
                    catch (InvalidRequestException)
                    {
						ShowViewModel<RegisterEmailVerificationExpiredViewModel>();
                    }
					catch (System.Exception exception)
					{
						_exceptionReportingService.ReportException(exception);
					}
				});
			}

			// No token: nothing is confirmed, and Task.FromResult(true) serves as an
			// already-completed Task.
			return Task.FromResult(true);
		}

		/// <summary>
		/// The token is taken as the path component after "confirm", e.g. ["confirm","abc"] gives
		/// "abc"; without a component after "confirm" the result is null.
		/// </summary>
		private string ExtractConfirmationToken(IList<string> pathComponents)
		{
			var confirmIndex = pathComponents.IndexOf("confirm");
			// Also null when "confirm" is absent; a trace line is written in both null cases.
			if(confirmIndex < 0 || confirmIndex + 1 >= pathComponents.Count)
			{
				Mvx.Trace($"Can't extract confirmation token components from: {string.Join("/", pathComponents)} ");
				return null;
			}

			return pathComponents[confirmIndex + 1];
		}
    }
}
