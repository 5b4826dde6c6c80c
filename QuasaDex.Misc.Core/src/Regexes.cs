/*
 * Shared Regex instances for validating input. The "SoFar" variants judge text that is still being
 * typed, and their partners judge the finished value.
 */
using System.Text.RegularExpressions;

namespace QuasaDex.Misc.Core
{
    public static class Regexes
    {
        public static readonly Regex UpperCaseLetters = new Regex("[A-Z]");
        public static readonly Regex LowerCaseLetters = new Regex("[a-z]");
        public static readonly Regex Numbers = new Regex("[0-9]");
        public static readonly Regex NonAlphaNumericCharacters = new Regex("[^a-zA-Z0-9]");
        public static readonly Regex BrTags = new Regex("<[/]* *br *[/]*>");
        public static readonly Regex HtmlTags = new Regex("<[/]* *\\w+ *[/]*>");
		/// <summary>
		/// Accepts a first digit from 1 to 8 followed by any number of digits; FormallyCorrectBlz
		/// requires exactly eight digits in all.
		/// </summary>
		public static readonly Regex FormallyCorrectBlzSoFar = new Regex(@"^[12345678]{1}\d*$");
        public static readonly Regex FormallyCorrectBlz = new Regex(@"^[12345678]{1}\d{7}$");
		public static readonly Regex FormallyCorrectBicSoFar = new Regex(@"^([A-Z]{1,4}$|[A-Z]{4}D$|[A-Z]{4}DE$|[A-Z]{4}DE[A-Z0-9]{1,5}$)");
        public static readonly Regex FormallyCorrectBic = new Regex(@"^[a-zA-Z]{4}DE([a-zA-Z0-9]{2}|[a-zA-Z0-9]{5})$");
        public static readonly Regex FormallyCorrectEMailAddress = new Regex(@"[a-zA-Z0-9!#$%&'*+/=?^_`{|}~-]+(?:\.[a-zA-Z0-9!#$%&'*+/=?^_`{|}~-]+)*@(?:[a-zA-Z0-9](?:[a-zA-Z0-9-]*[a-zA-Z0-9])?\.)+[a-zA-Z0-9](?:[a-zA-Z0-9-]*[a-zA-Z0-9])?");

        /// <summary>
        /// Works the other way round: a match means the partial address is already wrong. Examples
        /// are a leading invalid character, a second '@', "..", ".@", "@.", a trailing dot or a
        /// space.
        /// </summary>
        public static readonly Regex FormallyCorrectEMailAddressSoFar =
            new Regex(@"^[^a-zA-Z0-9!#$%&'*+/=?^_`{|}~-]|@.*@|\.@|@\.|\.\.|\.$| ");

        public static readonly Regex Whitespace = new Regex(@"\s*");
    }
}
