namespace ObriVex.Core
{
    /// <summary>
    /// Models a error response that delivers an HTTP 200 but reports the error in its body (as opposed to an HTTP error so that the backend can return additional info; err the actual status code might reflect a backend error (such as 401 for expired).
    /// </summary>
    public class BackendResponseError : BackendError
    {}
}
