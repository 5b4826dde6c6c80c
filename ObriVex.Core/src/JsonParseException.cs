/*
 * Wraps a JSON parse failure with the json text and inner exception; DebugMessage formats Message
 * into a resource template.
 */
using System;
using QuasaDex.Resources.Core;

namespace ObriVex.Core
{
	public class JsonParseException : LUReportableException
	{
		public JsonParseException(string json, Exception exception) : base(json, exception) {}

		public override string DebugMessage
		{
			get
			{
				var debugMessage = NMResources.GetString("JsonParseExceptionDebugMessage");
				return string.Format(debugMessage, Message);
			}
		}
	}
}
