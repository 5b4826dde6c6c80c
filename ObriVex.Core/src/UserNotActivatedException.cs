/*
 * Reportable exception for an account that is not activated, with constructors for no message, a
 * message, or a message plus an inner exception. AlertMessage formats Message into a resource
 * template, while DebugMessage is a fixed resource text.
 */
using QuasaDex.Resources.Core;
using System;
namespace ObriVex.Core
{
	public class UserNotActivatedException : LUReportableException
	{
		public UserNotActivatedException() : base() {}

		public UserNotActivatedException(string email) : base(email) {}

		public UserNotActivatedException(string message, Exception innerException) : base(message, innerException) { }

        public override string AlertMessage
        {
			get
			{
                var message = NMResources.GetString("UserNotActivatedExceptionMessage");
                return string.Format(message, Message);
			}
        }

		public override string DebugMessage
        {
            get
            {
				return NMResources.GetString("UserNotActivatedExceptionDebugMessage");
            }
        }
    }
}
