/*
 * Gets, saves and clears the session's OAuth credentials.
 */
namespace ObriVex.Core
{
	public interface ISessionDataService
	{
		OAuthToken GetCredentials();
		void Save(OAuthToken credentials);
		void ClearSession();
	}
}
