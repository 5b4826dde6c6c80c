/*
 * A reportable exception whose alert title and message come from string resources, looked up again
 * on each property read.
 */
using QuasaDex.Resources.Core;

namespace ObriVex.Core
{
	public class PasswordNotValidException : LUReportableException
	{
		public PasswordNotValidException ()
		{
		}

		public override string AlertTitle
		{
			get
			{
				return NMResources.GetString("PasswordNotValidExceptionTitle");
			}
		}

		public override string AlertMessage
		{
			get
			{
				return NMResources.GetString("PasswordNotValidExceptionMessage");
			}
		}
	}
}
