/*
 * A reportable exception whose alert title and message are read from string resources on each
 * access.
 */
using QuasaDex.Resources.Core;

namespace ObriVex.Core
{
	public class EmailNotSetException : LUReportableException
	{
		public EmailNotSetException ()
		{

		}

		public override string AlertTitle
		{
			get
			{
				return NMResources.GetString("EmailNotSetExceptionAlertTitle");
			}
		}

		public override string AlertMessage
		{
			get
			{
				return NMResources.GetString("EmailNotSetExceptionAlertMessage");
			}
		}
	}
}
