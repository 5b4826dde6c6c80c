using QuasaDex.Resources.Core;

namespace ObriVex.Core
{
	public class CustomerNotFoundException : LUReportableException
	{
		public CustomerNotFoundException()
		{
		}

		// The access token or email becomes Message and goes into the debug text.
		public CustomerNotFoundException(string accessTokenOrEmail) : base(accessTokenOrEmail)
		{
		}

		public override string AlertMessage
		{
			get { return NMResources.GetString("EmailAddressNotFoundExceptionMessage"); }
		}

		public override string DebugMessage
		{
			get { return string.Format(NMResources.GetString("EmailAddressNotFoundExceptionDebugMessage"), Message); }
		}
	}
}
