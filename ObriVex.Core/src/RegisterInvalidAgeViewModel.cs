/*
 * Screen whose one command closes this view model.
 */
using MvvmCross.Core.ViewModels;

namespace ObriVex.Core
{
    public class RegisterInvalidAgeViewModel: LUViewModel
    {
		public IMvxCommand CloseCommand => new MvxCommand(() => Close(this));
    }
}
