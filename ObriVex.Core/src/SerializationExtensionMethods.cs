using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace ObriVex.Core
{
	/// <summary>
	/// JSON reading and writing of backend bodies with Json.NET's default settings.
	/// </summary>
	public static class SerializationExtensionMethods
	{
		/// <summary>
		/// An unreadable body throws JsonParseException holding the raw text. Error bodies
		/// (BackendError) read as null instead, and so does an empty body, which callers check
		/// with ThrowIfErrorIsNull.
		/// </summary>
		public static async Task<T> FromJsonToObject<T>(this HttpContent content)
		{
			string json = content == null ? null : await content.ReadAsStringAsync().ConfigureAwait(false);
			if (string.IsNullOrWhiteSpace(json))
			{
				return default(T);
			}

			try
			{
				return JsonConvert.DeserializeObject<T>(json);
			}
			catch (JsonException ex)
			{
				if (typeof(BackendError).IsAssignableFrom(typeof(T)))
				{
					return default(T);
				}
				throw new JsonParseException(json, ex);
			}
		}

		public static Task<string> ToJson(this object value)
		{
			return Task.FromResult(JsonConvert.SerializeObject(value));
		}
	}
}
