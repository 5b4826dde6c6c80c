using System.Net.Http;

namespace QuasaDex.Network.Core.BasicAuth
{
    /// <summary>
    /// Moves "user:password@" from a request's address into its Authorization header.
    /// </summary>
    public interface INMBasicAuthService
    {
        void PrepareHttpRequestMessageWithInlineBasicAuth(HttpRequestMessage httpRequestMessage);
    }
}
