/*
 * Takes no message, so both the alert and debug texts are fixed resource strings; nothing about
 * the failing response is included.
 */
using QuasaDex.Resources.Core;

namespace ObriVex.Core
{
	public class UnexpectedBackendException : LUReportableException
	{
		public UnexpectedBackendException()
		{
		}

		public override string AlertMessage
		{
			get { return NMResources.GetString("UnexpectedBackendExceptionMessage"); }
		}

		public override string DebugMessage
		{
			get { return NMResources.GetString("UnexpectedBackendExceptionDebugMessage"); }
		}
	}
}
