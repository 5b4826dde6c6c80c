/*
 * Raised by PushNotificationService.Run for any push failure that is not already an
 * LUReportableException, keeping the original as inner exception and its message as Message; alert
 * text is fixed, debug text formats in Message.
 */
using System;
using QuasaDex.Resources.Core;

namespace ObriVex.Core
{
	// A push registration or unregistration failed.
	public class PushNotificationException : LUReportableException
	{
		public PushNotificationException()
		{
		}

		public PushNotificationException(string message) : base(message)
		{
		}

		public PushNotificationException(string message, Exception innerException) : base(message, innerException)
		{
		}

		public override string AlertMessage
		{
			get { return NMResources.GetString("PushNotificationExceptionMessage"); }
		}

		public override string DebugMessage
		{
			get { return string.Format(NMResources.GetString("PushNotificationExceptionDebugMessage"), Message); }
		}
	}
}
