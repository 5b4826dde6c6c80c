/*
 * Turns credentials written into a request address into a Basic Authorization header and strips
 * them from the address before sending.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;

namespace QuasaDex.Network.Core.BasicAuth
{
    public class NMBasicAuthService : INMBasicAuthService
    {
        public void PrepareHttpRequestMessageWithInlineBasicAuth(HttpRequestMessage httpRequestMessage)
        {
            var uri = httpRequestMessage.RequestUri;
            // Addresses without user info are left as they are.
            if (string.IsNullOrEmpty(uri.UserInfo))
                return;

            // Example: user info "user:p%40ss" is unescaped to "user:p@ss", then its UTF-8 bytes
            // are Base64-encoded for the header.
            var credentials = Uri.UnescapeDataString(uri.UserInfo);
            httpRequestMessage.Headers.Authorization = new AuthenticationHeaderValue("Basic",
                Convert.ToBase64String(Encoding.UTF8.GetBytes(credentials)));
            // Clearing both parts drops the user info entirely, so the request goes out without
            // credentials in its address.
            httpRequestMessage.RequestUri = new UriBuilder(uri) { UserName = string.Empty, Password = string.Empty }.Uri;
        }
    }
}
