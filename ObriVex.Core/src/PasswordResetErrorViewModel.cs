/*
 * Shows a password reset error whose message arrives through Init as the errorMessage navigation
 * parameter.
 */
namespace ObriVex.Core
{
	public class PasswordResetErrorViewModel : LUViewModel
	{
		private string _errorMessage;

		public string ErrorMessage
		{
			get
			{
				return _errorMessage;
			}
			set
			{
				_errorMessage = value;
				RaisePropertyChanged(() => ErrorMessage);
			}
		}

		public void Init(string errorMessage)
		{
			ErrorMessage = errorMessage;
		}
	}
}
