// Stand-in for Org.Json of Mono.Android, handing on to Newtonsoft.Json.
using Newtonsoft.Json.Linq;

namespace Org.Json
{
    public class JSONException : Java.Lang.Exception
    {
        public JSONException(string message) : base(message)
        {
        }
    }

    public class JSONObject : Java.Lang.Object
    {
        readonly JObject _json;

        public JSONObject(string json)
        {
            try
            {
                _json = JObject.Parse(json);
            }
            catch (Newtonsoft.Json.JsonException e)
            {
                throw new JSONException(e.Message);
            }
        }

        JSONObject(JObject json)
        {
            _json = json;
        }

        JToken Get(string name) => _json[name] ?? throw new JSONException("No value for " + name);

        /// <summary>
        /// A nested object or array comes back as indented JSON text here, unlike Org.Json, which
        /// gives it compact.
        /// </summary>
        public string GetString(string name) => Get(name).ToString();

        public JSONObject GetJSONObject(string name) => Get(name) is JObject value ? new JSONObject(value) : throw new JSONException(name + " is not a JSONObject");

        public JSONArray GetJSONArray(string name) => Get(name) is JArray value ? new JSONArray(value) : throw new JSONException(name + " is not a JSONArray");

        public override string ToString() => _json.ToString(Newtonsoft.Json.Formatting.None);
    }

    public class JSONArray : Java.Lang.Object
    {
        readonly JArray _json;

        internal JSONArray(JArray json)
        {
            _json = json;
        }

        public int Length() => _json.Count;

        public JSONObject GetJSONObject(int index)
            => index >= 0 && index < _json.Count && _json[index] is JObject value ? new JSONObject(value.ToString()) : throw new JSONException("Index " + index + " is not a JSONObject");
    }
}
