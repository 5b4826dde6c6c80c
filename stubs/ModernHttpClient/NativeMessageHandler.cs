// Stand-in for ModernHttpClient.NativeMessageHandler: the platform HTTP stack is .NET's own HttpClientHandler.
using System.Net.Http;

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
    }
}
