/*
 * Backs a screen that shows a web page, where Init or a subclass sets Url and Title and each
 * change notifies bound views. The constructor subscribes to the injected bridge's OnBridgeRequest
 * event. When a request string arrives, it is split on '/' and passed to the virtual
 * OnBridgeRequest overload, which subclasses may override, using MatchesProtocol to test the first
 * segment. The view asks IsBridgeRequest whether a URI belongs to the bridge and, if so, hands it
 * to ExecuteBridgeRequest; both delegate to the bridge.
 */
using System;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using QuasaDex.MvvmCross.Core;

namespace ObriVex.Core
{
	public class AbstractWebViewModel : AbstractCustomerInfoViewModel
	{
		#region public var

		protected IWebviewBridge WebViewBridge;

		#endregion

		#region private var

		private string _url;
		private string _title;

		#endregion

		#region constructors

		public AbstractWebViewModel(IExceptionReportingService exceptionReportingService,
									ICustomerProcessService customerProcessService,
		                            IWebviewBridge webViewBridge) : base(exceptionReportingService, customerProcessService)
		{
			WebViewBridge = webViewBridge;
			WebViewBridge.OnBridgeRequest += OnBridgeRequest;
		}

		#endregion

		#region public methods

		public void Init(string url)
		{
			Url = url;
		}

		#endregion

		#region public properties

		public string Url
		{
			get { return _url; }
			set
			{
				_url = value;
				RaisePropertyChanged("Url");
			}
		}

		public string Title
		{
			get { return _title; }
			set
			{
				_title = value;
				RaisePropertyChanged("Title");
			}
		}

		public bool IsUserLoggedIn {
			get { return Mvx.Resolve<ISessionProcessService> ().IsLoggedIn (); }
		}

		#endregion

		public virtual bool ShouldHideToolbar
		{
			get
			{
				return false;
			}
		}
		#region webview bridge

		public bool IsBridgeRequest(Uri uri)
		{
			return WebViewBridge.IsBridgeRequest(uri);
		}

		public void ExecuteBridgeRequest(Uri uri)
		{
			WebViewBridge.ExecuteBridgeRequest(uri);
		}

		private void OnBridgeRequest(string requestString)
		{
			// Example: "a/b/c" becomes ["a","b","c"]. Split always yields at least one element, so
			// request[0] exists for MatchesProtocol.
			string[] request = requestString.Split('/');
			OnBridgeRequest(request);
		}

		protected virtual void OnBridgeRequest(string[] request)
		{
		}

		protected bool MatchesProtocol(string protocol, string[] request)
		{
			return request[0].Equals(protocol, StringComparison.OrdinalIgnoreCase);
		}

	    private bool MatchesRequest(string request, string match)
	    {
	        return request.Equals(match);
	    }

	    #endregion

		#region mvvmcross commands

		public IMvxCommand CloseCommand
		{
			get
			{
				return new MvxCommand(() => Close(this));
			}
		}

		#endregion

	}
}
