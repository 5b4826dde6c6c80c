using System;
using System.Text.RegularExpressions;
using QuasaDex.Misc.Core;

namespace ObriVex.Core
{
	public class EmailValidationService : IEmailValidationService
	{
		/// <summary>
		/// The shared pattern is unanchored, so it is anchored here to cover the whole input.
		/// </summary>
		private static readonly Regex FullEmailAddress = new Regex("^(?:" + Regexes.FormallyCorrectEMailAddress + @")\z");

		public bool IsEmailValid(string email)
		{
			return !string.IsNullOrEmpty(email) && FullEmailAddress.IsMatch(email);
		}

		/// <summary>
		/// Addresses compare without regard to case.
		/// </summary>
		public bool EmailMatch(string email, string emailRepeat)
		{
			return !string.IsNullOrEmpty(email) && string.Equals(email, emailRepeat, StringComparison.OrdinalIgnoreCase);
		}
	}
}
