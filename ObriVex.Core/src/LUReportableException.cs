using System;
using QuasaDex.Resources.Core;

namespace ObriVex.Core
{
	// Base of the exceptions the app reports to the user; the texts default to the generic ones.
	public class LUReportableException : Exception
	{
		public LUReportableException()
		{
		}

		public LUReportableException(string message) : base(message)
		{
		}

		public LUReportableException(string message, Exception innerException) : base(message, innerException)
		{
		}

		public virtual string AlertTitle
		{
			get { return NMResources.GetString("GenericExceptionTitle"); }
		}

		public virtual string AlertMessage
		{
			get { return NMResources.GetString("GenericExceptionMessage"); }
		}

		public virtual string DebugMessage
		{
			get { return string.Format(NMResources.GetString("GenericExceptionDebugMessage"), Message); }
		}

		public virtual bool ShouldShowAlertMessage
		{
			get { return true; }
		}
	}
}
