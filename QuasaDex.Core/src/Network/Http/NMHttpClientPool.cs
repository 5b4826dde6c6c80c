/*
 * Shares one HttpClient per identifier for the process's lifetime.
 */
using System.Collections.Generic;
using System.Net.Http;

namespace QuasaDex.Network.Core.Http
{
    public class NMHttpClientPool : INMHttpClientPool
    {
        private readonly IDictionary<string, HttpClient> _httpClients = new Dictionary<string, HttpClient>();

        public HttpClient GetOrCreateHttpClient(string identifier, HttpMessageHandler httpMessageHandler)
        {
            // The lock makes check and insert one step, so two threads asking for a new identifier
            // get the same client.
            lock (_httpClients)
            {
                HttpClient httpClient;
                // On a hit the passed handler is ignored, even if it differs from the one the
                // client was built with.
                if (!_httpClients.TryGetValue(identifier, out httpClient))
                {
                    // A null handler gives the platform's default handler.
                    httpClient = (httpMessageHandler != null) ? new HttpClient(httpMessageHandler) : new HttpClient();
                    _httpClients[identifier] = httpClient;
                }
                return httpClient;
            }
        }
    }
}
