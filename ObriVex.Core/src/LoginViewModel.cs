/*
 * Login screen view model with no behavior of its own; its constructor passes the five injected
 * services unchanged to AbstractLoginViewModel.
 */
using QuasaDex.Misc.Core.Alerts;
using QuasaDex.Misc.Core.Device;

namespace ObriVex.Core
{
	public class LoginViewModel : AbstractLoginViewModel
	{				
		public LoginViewModel(INMAlertService alertService,ILoginProcessService loginProcessService, IExceptionReportingService exceptionReportingService, IPushSettingsSyncService pushSettingsSyncService, IAppVersionService appVersionService)
			   : base(alertService, loginProcessService, exceptionReportingService, pushSettingsSyncService, appVersionService)
		{			
			
		}		
	}
}
