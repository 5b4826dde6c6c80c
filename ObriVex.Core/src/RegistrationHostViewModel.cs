/*
 * Host view model that opens the first registration step once started and clears the entered
 * registration data through the injected service.
 */
using MvvmCross.Core.ViewModels;

namespace ObriVex.Core
{
    public class RegistrationHostViewModel: LUViewModel
    {
        private readonly IRegistrationEnteredDataService _registrationEnteredDataService;

		public RegistrationHostViewModel(IRegistrationEnteredDataService registrationEnteredDataService)
        {
            _registrationEnteredDataService = registrationEnteredDataService;
        }

        public override void Start()
        {
            base.Start();
			ShowViewModel<RegisterStep1ViewModel>();
        }

		/// <summary>
		/// The property builds a new command on each read.
		/// </summary>
		public IMvxCommand ClearDataCommand => new MvxCommand(() =>
		{
			_registrationEnteredDataService.ClearData();
		});
    }
}
