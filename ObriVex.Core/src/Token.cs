/*
 * Abstract base for credentials: it holds a settable string value, and each subclass defines the
 * Authorization header scheme and parameter built from it.
 */
using QuasaDex.Data.Core;
using QuasaDex.Misc.Core;

namespace ObriVex.Core
{
    public abstract class Token : LUModel
    {
        public Token()
        {
        }

        public Token(string value)
        {
            Value = value;
        }

        public string Value
        {
            get; set;
        }

        public abstract string AuthorizationHeaderValueScheme { get; }
        public abstract string AuthorizationHeaderValueParameter { get; }
    }
}
