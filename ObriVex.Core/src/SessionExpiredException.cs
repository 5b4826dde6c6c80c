/*
 * Reports an expired session and keeps the token, plus, when given, the HTTP response that
 * revealed it. It asks for no alert to be shown and builds its debug text from a resource string
 * filled in with the token.
 */
using System.Net.Http;
using QuasaDex.Resources.Core;
using Mvx = MvvmCross.Platform.Mvx;

namespace ObriVex.Core
{
    public class SessionExpiredException : LUReportableException
    {
        private HttpResponseMessage _responseMessage;
        private Token _token;

        public SessionExpiredException(Token token)
        {
            _token = token;
        }

        public SessionExpiredException(HttpResponseMessage responseMessage, Token token) : this(token)
        {
            _responseMessage = responseMessage;
        }

        public HttpResponseMessage ResponseMessage
        {
            get { return _responseMessage; }
        }

        public override bool ShouldShowAlertMessage
        {
            get { return false; }
        }

        public override string AlertMessage
        {
            get { return NMResources.GetString("SessionExpiredExceptionMessage"); }
        }

        public override string DebugMessage
        {
            // The token is passed to string.Format as an object, so the resource's placeholder
            // receives the token's ToString output.
            get { return string.Format(NMResources.GetString("SessionExpiredExceptionDebugMessage"), _token); }
        }
    }
}
