/*
 * Holds values entered during registration: email, names, gender, birth date; ClearData resets
 * them.
 */
using System;

namespace ObriVex.Core
{
	public interface IRegistrationEnteredDataService
	{
		void ClearData();
		string EMail { get; set; }
		string FirstName { get; set; }
		string LastName { get; set; }
		Gender Gender { get; set; }
		DateTime DateOfBirth { get; set; }
	}
}
