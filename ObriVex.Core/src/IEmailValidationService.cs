/*
 * Checks an email's format and that a repeated entry matches.
 */
namespace ObriVex.Core
{
	public interface IEmailValidationService
	{
		bool IsEmailValid (string email);

		bool EmailMatch (string email, string emailRepeat);
	}
}
