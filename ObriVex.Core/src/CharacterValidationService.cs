/*
 * Checks entered text: letters, German umlauts, ß, spaces and hyphens only; names need 2 to 25
 * characters.
 */
using System.Text.RegularExpressions;

namespace ObriVex.Core
{
	public class CharacterValidationService : ICharacterValidationService
	{
		public CharacterValidationService()
		{
		}

		public bool IsValidString(string input)
		{
			// The * quantifier lets an empty string pass.
			return Regex.IsMatch(input, "^[a-zA-ZäÄöÖüÜß -]*$");
		}

        public bool IsNameValidInput (string input)
        {
            return (input.Length > 1 && input.Length <= 25);
        }
	}
}
