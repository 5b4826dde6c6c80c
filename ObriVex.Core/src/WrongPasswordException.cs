/*
 * A reportable exception whose alert title and message are looked up from string resources on each
 * read.
 */
using QuasaDex.Resources.Core;

namespace ObriVex.Core
{
	public class WrongPasswordException : LUReportableException
	{
		public WrongPasswordException ()
		{
		}

		public override string AlertTitle
		{
			get
			{
				return NMResources.GetString("WrongPasswordExceptionTitle");
			}
		}

		public override string AlertMessage
		{
			get
			{
				return NMResources.GetString("WrongPasswordExceptionMessage");
			}
		}
	}
}
