/*
 * Generates an app identifier and returns it as a string.
 */
namespace ObriVex.Core
{
	public interface IAppIdentifierGeneratorService
	{
		string GenerateAppIdentifier();
	}
}
