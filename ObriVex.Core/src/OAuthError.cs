/*
 * OAuth error whose code comes from the JSON key "error", not "errorCode".
 */
namespace ObriVex.Core
{
    using Newtonsoft.Json;

    public class OAuthError : BackendError
    {
        [JsonProperty(PropertyName = "error")]
        public override ErrorCode ErrorCode
        {
            get;
            set;
        }
    }
}
