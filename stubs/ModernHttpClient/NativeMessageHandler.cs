// Stand-in for ModernHttpClient.NativeMessageHandler: the platform HTTP stack is .NET's own HttpClientHandler; while the
// device is offline (AndroidDevice.IsConnected) a request fails, with the InvalidOperationException the app takes for a
// missing connection.
using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Android.App;

namespace ModernHttpClient
{
    public class NativeMessageHandler : HttpClientHandler
    {
        public NativeMessageHandler()
        {
        }

        public NativeMessageHandler(bool throwOnCaptiveNetwork, bool customSSLVerification)
        {
        }

        protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            if (!AndroidDevice.IsConnected)
            {
                throw new InvalidOperationException("No network connection");
            }
            return base.SendAsync(request, cancellationToken);
        }
    }
}
