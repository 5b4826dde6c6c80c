/*
 * Supplies an Authorization header under the "Basic" scheme and passes the stored token value
 * through unchanged as the header parameter.
 */
using QuasaDex.Data.Core;
using QuasaDex.Misc.Core;

namespace ObriVex.Core
{
    public class BasicAuthToken : Token
    {
        public BasicAuthToken(string token) : base(token)
        { }

        public override string AuthorizationHeaderValueScheme
        {
            get { return "Basic"; }
        }

        public override string AuthorizationHeaderValueParameter
        {
            get { return Value; }
        }
    }
}
