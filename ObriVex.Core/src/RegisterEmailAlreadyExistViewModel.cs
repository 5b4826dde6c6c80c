/*
 * Login command pops to the root first, then pushes the login screen above it.
 */
using MvvmCross.Core.ViewModels;

namespace ObriVex.Core
{
    public class RegisterEmailAlreadyExistViewModel: LUViewModel
    {
        public IMvxCommand LoginCommand => new MvxCommand(() =>
        {
            PopToRoot();
            ShowViewModel<LoginViewModel>();
        });
    }
}
