using QuasaDex.Resources.Core;

namespace ObriVex.Core
{
	// Wrong email or password; the message holds the backend's description or the email.
	public class InvalidCredentialsException : LUReportableException
	{
		public InvalidCredentialsException()
		{
		}

		public InvalidCredentialsException(string message) : base(message)
		{
		}

		public override string AlertMessage
		{
			get { return NMResources.GetString("LoginViewModelInvalidUsernameOrPassword"); }
		}
	}
}
