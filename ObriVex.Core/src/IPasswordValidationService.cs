/*
 * Checks a password's validity and that a repeated entry matches.
 */
namespace ObriVex.Core
{
	public interface IPasswordValidationService
	{
		bool PasswordValid (string password);

		bool PasswordsMatch (string password, string passwordRepeat);
	}
}
