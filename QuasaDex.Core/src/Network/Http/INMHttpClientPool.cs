using System.Net.Http;

namespace QuasaDex.Network.Core.Http
{
    /// <summary>
    /// Hands out one shared client per identifier; the handler is used only when the client is created.
    /// </summary>
    public interface INMHttpClientPool
    {
        HttpClient GetOrCreateHttpClient(string identifier, HttpMessageHandler httpMessageHandler);
    }
}
