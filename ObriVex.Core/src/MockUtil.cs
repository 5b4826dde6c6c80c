using System;
using System.Collections.Generic;

namespace ObriVex.Core
{
	// In-memory accounts and sessions for the Mock* backends; an account is made on first login.
	public static class MockUtil
	{
		private static readonly Random _random = new Random();
		private static readonly Dictionary<string, UserAccount> _accounts = new Dictionary<string, UserAccount>(StringComparer.OrdinalIgnoreCase);
		private static readonly Dictionary<string, UserAccount> _sessions = new Dictionary<string, UserAccount>();

		// Returns null when no session exists for the token.
		public static UserAccount FindForSession(OAuthToken token)
		{
			lock (_sessions)
			{
				UserAccount account;
				return token != null && token.AccessToken != null && _sessions.TryGetValue(token.AccessToken, out account) ? account : null;
			}
		}

		// Password rules are left to the caller; an empty email gives no session.
		public static OAuthToken GetSessionForUser(string email, string password)
		{
			if (string.IsNullOrEmpty(email))
			{
				return null;
			}

			lock (_sessions)
			{
				UserAccount account;
				if (!_accounts.TryGetValue(email, out account))
				{
					account = new UserAccount { Email = email, FirstName = "First Name", LastName = "Last name", DateOfBirth = DateTime.Today.AddYears(-16), EmailVerified = true, TermsOfUseAccepted = true };
					_accounts[email] = account;
				}

				var token = new OAuthToken { AccessToken = Guid.NewGuid().ToString("N"), RefreshToken = Guid.NewGuid().ToString("N"), ExpiresIn = 3600 };
				_sessions[token.AccessToken] = account;
				return token;
			}
		}

		// Throws a new T in about one of five calls.
		public static void TryToRandomlyThrowException<T>() where T : Exception, new()
		{
			int next;
			lock (_random)
			{
				next = _random.Next(100);
			}

			if (next % 5 == 0)
			{
				throw new T();
			}
		}
	}
}
