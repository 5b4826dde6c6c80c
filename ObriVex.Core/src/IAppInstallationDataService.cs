/*
 * Holds the app identifier as a readable and writable string.
 */
namespace ObriVex.Core
{
	public interface IAppInstallationDataService
	{
		string AppIdentifier { get; set; }
	}
}
