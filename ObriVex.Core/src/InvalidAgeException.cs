/*
 * Thrown by Register when IsAtAllowedAge fails; both alert and debug texts are fixed resource
 * strings with nothing formatted in.
 */
using QuasaDex.Resources.Core;

namespace ObriVex.Core
{
	public class InvalidAgeException : LUReportableException
	{
		public InvalidAgeException()
		{
		}

		public override string AlertMessage
		{
			get { return NMResources.GetString("InvalidAgeExceptionMessage"); }
		}

		public override string DebugMessage
		{
			get { return NMResources.GetString("InvalidAgeExceptionDebugMessage"); }
		}
	}
}
