/*
 * View model for showing one news item's web page. Init takes the url navigation parameter and
 * stores it in the inherited Url property, and CardCommand opens the card screen.
 */
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;

namespace ObriVex.Core
{
    public class NewsDetailsViewModel : AbstractWebViewModel
    {
        #region Constructors

        public NewsDetailsViewModel(IExceptionReportingService exceptionReportingService, ICustomerProcessService customerProcessService, IWebviewBridge webViewBridge) : base(exceptionReportingService, customerProcessService, webViewBridge)
        {
            
        }

        #endregion

        #region Properties

        public IMvxCommand CardCommand
        {
            get
            {
                return new MvxCommand(() =>
                    {
                        ShowViewModel<CardViewModel>();
                    });
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Called by MvvmCross with the navigation parameter before the view model starts.
        /// </summary>
        public void Init(string url) {
            Url = url;
        }

        #endregion
    }
}
