/*
 * Host view model that opens the login screen once started.
 */
namespace ObriVex.Core
{
    public class LoginHostViewModel : LUViewModel
    {
        public override void Start()
        {
            base.Start();
            ShowViewModel<LoginViewModel>();
        }
    }
}
