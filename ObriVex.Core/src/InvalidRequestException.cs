/*
 * Reportable exception for an invalid request, with or without a message.
 */
namespace ObriVex.Core
{
	using System;

	public class InvalidRequestException : LUReportableException
	{
		public InvalidRequestException() : base()
		{
		}

		public InvalidRequestException(String message) : base(message)
		{
		}
	}
}
