/*
 * Backs a promotion screen. Two resource strings supply its text, one command records the
 * promotion as shown and closes, and another fetches a game URL and opens it full screen. The
 * loading flag stops a second tap from starting another fetch while one is still awaited.
 */
using MvvmCross.Core.ViewModels;
using QuasaDex.Resources.Core;

namespace ObriVex.Core
{
    public class CampainViewModel : AbstractCustomerInfoViewModel
    {
        private readonly ICampainGameOpenerService _campainGameOpenerService;
        private readonly IUserPreferencesService _userPreferencesService;

        private bool _isLoading = false;

        public CampainViewModel(
            IExceptionReportingService exceptionReportingService,
            ICustomerProcessService customerProcessService,
            ICampainGameOpenerService campainGameOpenerService,
            IUserPreferencesService userPreferencesService
        ) : base(exceptionReportingService, customerProcessService)
        {
            _campainGameOpenerService = campainGameOpenerService;
            _userPreferencesService = userPreferencesService;
        }

        public string Details {
            get {
                return NMResources.GetString("EasterViewDescription");
            }
        }

        public string ButtonTitle {
            get {
                return NMResources.GetString("EasterViewButtonTitleIOS");
            }
        }

        /// <summary>
        /// Each read of this property builds a new command instance, and the preference flag is set
        /// before Close is called.
        /// </summary>
        public IMvxCommand CloseCommand
        {
            get
            {
                return new MvxCommand(() => {
                    this._userPreferencesService.DidShowSummerGamePromotionView = true;
                    this.Close(this);
                });
            }
        }

        public IMvxCommand EasterCommand
        {
            get
            {
                // The anonymous object's url property is matched by name to
                // FullScreenWebViewViewModel.Init(string url). Failures are reported rather than
                // rethrown, since an exception escaping this async lambda could not be caught by
                // the command's caller. The finally block clears _isLoading so the button works
                // again after both success and error.
                return new MvxCommand(async () => {
                    if (!_isLoading)
                    {
                        _isLoading = true;
                        try
                        {
                            var url = await _campainGameOpenerService.OpenGame();
                            this.ShowViewModel<FullScreenWebViewViewModel>(new { url = url });
                        }
                        catch (System.Exception ex)
                        {
                            base.ReportException(ex);
                        }
                        finally
                        {
                            _isLoading = false;
                        }

                    }
                });
            }
        }
    }
}
