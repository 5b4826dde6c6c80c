/*
 * Reportable exception for a password and its retype that differ; both values are kept only for
 * DebugMessage, where each is masked before formatting.
 */
using QuasaDex.Resources.Core;
namespace ObriVex.Core
{
    public class PasswordsDoesNotMatchException : LUReportableException
    {
        private string _password;
        private string _passwordRetype;

        public PasswordsDoesNotMatchException(string password, string passwordRetype)
        {
            _password = password;
            _passwordRetype = passwordRetype;
        }

        public override string AlertMessage
        {
            get => NMResources.GetString("PasswordsDoesNotMatchExceptionMessage");
        }

        public override string DebugMessage
        {
			get
			{
				var debugMessage = NMResources.GetString("PasswordsDoesNotMatchExceptionDebugMessage");
				return string.Format(debugMessage, MaskSecret(_password), MaskSecret(_passwordRetype));
			}
		}

        private static string MaskSecret(string value)
        {
            // Null or empty stays as is, so the debug text still shows a blank field; any other
            // value becomes "***", e.g. "secret" gives "***".
            return string.IsNullOrEmpty(value) ? value : "***";
        }
    }
}
