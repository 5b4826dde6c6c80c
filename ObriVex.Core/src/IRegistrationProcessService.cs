/*
 * Registration steps; ConfirmEmailAddress takes only the token, unlike the backend call, and
 * IsAtAllowedAge is synchronous.
 */
using System;
using System.Threading.Tasks;

namespace ObriVex.Core
{
	public interface IRegistrationProcessService
	{
		Task<bool> IsEmailInUse (string email);

		Task<UserAccount> Register (UnregisteredUserAccount userAccount);

		bool IsAtAllowedAge (DateTime dateOfBirth);

		Task<Customer> ConfirmEmailAddress (string confirmationToken);
	}
}
