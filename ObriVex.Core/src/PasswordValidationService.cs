using QuasaDex.Misc.Core;

namespace ObriVex.Core
{
	/// <summary>
	/// Policy: at least MinimumLength characters with an upper-case letter, a lower-case letter
	/// and a digit.
	/// </summary>
	public class PasswordValidationService : IPasswordValidationService
	{
		public const int MinimumLength = 8;

		public bool PasswordValid(string password)
		{
			return !string.IsNullOrEmpty(password)
				&& password.Length >= MinimumLength
				&& Regexes.UpperCaseLetters.IsMatch(password)
				&& Regexes.LowerCaseLetters.IsMatch(password)
				&& Regexes.Numbers.IsMatch(password);
		}

		/// <summary>
		/// Empty entries never match.
		/// </summary>
		public bool PasswordsMatch(string password, string passwordRepeat)
		{
			return !string.IsNullOrEmpty(password) && password == passwordRepeat;
		}
	}
}
