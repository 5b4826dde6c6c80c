/*
 * Abstract base for error payloads that maps the JSON keys "errorCode" and "errorMessage" to an
 * ErrorCode and a text; subclasses can override ErrorCode to map it to another key.
 */
namespace ObriVex.Core
{
    using Newtonsoft.Json;

    /// <summary>
    /// The backend error.
    /// </summary>
    public abstract class BackendError : LUModel
    {
        [JsonProperty(PropertyName = "errorCode")]
        public virtual ErrorCode ErrorCode
        {
            get;
            set;
        }

        [JsonProperty(PropertyName = "errorMessage")]
        public string ErrorDescription
        {
            get; 
            set;
        }
    }
}
