namespace ObriVex.Core
{
	/// <summary>
	/// Splits name checking into a character-set test and a length test; callers need both for a
	/// valid name.
	/// </summary>
	public interface ICharacterValidationService
	{
		bool IsValidString(string input);

		bool IsNameValidInput(string input);
	}
}
