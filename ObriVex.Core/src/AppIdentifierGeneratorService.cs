/*
 * Returns a new random GUID in its default string form as an app identifier on each call.
 */
using System;

namespace ObriVex.Core
{
    public class AppIdentifierGeneratorService : IAppIdentifierGeneratorService
	{
		public string GenerateAppIdentifier()
		{
			var guid = Guid.NewGuid();
			return guid.ToString();
		}
	}
}
