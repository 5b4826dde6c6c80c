/*
 * A reportable exception whose alert title and message are both read from string resources every
 * time they are accessed.
 */
using QuasaDex.Resources.Core;

namespace ObriVex.Core
{
	public class YearlyLimitReachedException : LUReportableException
	{
		public YearlyLimitReachedException ()
		{
		}

		public override string AlertTitle
		{
			get
			{
				return NMResources.GetString("YearlyLimitReachedExceptionTitle");
			}
		}

		public override string AlertMessage
		{
			get
			{
				return NMResources.GetString("YearlyLimitReachedExceptionMessage");
			}
		}
	}
}
