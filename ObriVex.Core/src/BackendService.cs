/*
 * Sends backend HTTP requests and returns each raw response without checking its status. Every
 * public method wraps its body for one verb and passes it to SendAsync. SendAsync adds an
 * Authorization header, where explicit Basic credentials win over a token. It then sends through
 * the single shared HttpClient and, when configured, traces the method, URL and status code. The
 * only state is that one client, which every request goes through.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using ModernHttpClient;
using MvvmCross.Platform;

namespace ObriVex.Core
{
	/// <summary>
	/// Sends every backend request through one HttpClient and hands the raw response back; the
	/// callers read status and body.
	/// </summary>
	public class BackendService : IBackendService
	{
		private readonly IConfigurationService _configurationService;
		/// <summary>
		/// Created once per service instance and reused for every request, with the
		/// ModernHttpClient handler doing the actual transport.
		/// </summary>
		private readonly HttpClient _httpClient = new HttpClient(new NativeMessageHandler());

		public BackendService(IConfigurationService configurationService)
		{
			_configurationService = configurationService;
		}

		public Task<HttpResponseMessage> GetAsync(Uri url, Token token = null)
		{
			return SendAsync(HttpMethod.Get, url, null, token);
		}

		public Task<HttpResponseMessage> PostFormEncodedDictionaryAsync(Uri url, IDictionary<string, string> args, Token token = null)
		{
			// FormUrlEncodedContent writes the pairs as an application/x-www-form-urlencoded body,
			// e.g. {a:"1", b:"x y"} becomes "a=1&b=x+y".
			return SendAsync(HttpMethod.Post, url, new FormUrlEncodedContent(args), token);
		}

		/// <summary>
		/// Basic credentials, when given, take the place of the token.
		/// </summary>
		public Task<HttpResponseMessage> PostJsonStringAsync(
			Uri url,
			string argsAsJson = "",
			Token token = null,
			string httpBasicAuthUsername = null,
			string httpBasicAuthPassword = null)
		{
			AuthenticationHeaderValue authorization = null;
			// Only the username decides; a null password still yields "user:", because string
			// concatenation treats null as empty. For "u" and "p" the bytes of "u:p" encode to
			// "dTpw".
			if (httpBasicAuthUsername != null)
			{
				string credentials = Convert.ToBase64String(Encoding.UTF8.GetBytes(httpBasicAuthUsername + ":" + httpBasicAuthPassword));
				authorization = new AuthenticationHeaderValue("Basic", credentials);
			}
			// A non-null authorization makes SendAsync ignore the token.
			return SendAsync(HttpMethod.Post, url, JsonContent(argsAsJson), token, authorization);
		}

		public Task<HttpResponseMessage> PostDataAsync(Uri url, Stream data, Token token = null)
		{
			return SendAsync(HttpMethod.Post, url, new StreamContent(data), token);
		}

		public Task<HttpResponseMessage> PostMultipartFormDataAsync(
			Uri url,
			string postParameterName,
			Stream data,
			string filename,
			string mimeType,
			Token token = null)
		{
			var part = new StreamContent(data);
			// Only the part gets the given MIME type; the multipart container keeps its own
			// multipart/form-data type with a boundary.
			part.Headers.ContentType = new MediaTypeHeaderValue(mimeType);
			var content = new MultipartFormDataContent();
			content.Add(part, postParameterName, filename);
			return SendAsync(HttpMethod.Post, url, content, token);
		}

		public Task<HttpResponseMessage> PutJsonStringAsync(Uri url, string argsAsJson = "", Token token = null)
		{
			return SendAsync(HttpMethod.Put, url, JsonContent(argsAsJson), token);
		}

		public Task<HttpResponseMessage> DeleteAsync(Uri url, Token token = null)
		{
			return SendAsync(HttpMethod.Delete, url, null, token);
		}

		/// <summary>
		/// A null body sends no content.
		/// </summary>
		private static HttpContent JsonContent(string argsAsJson)
		{
			// The default argument still yields a StringContent with a JSON content type.
			return argsAsJson == null ? null : new StringContent(argsAsJson, Encoding.UTF8, "application/json");
		}

		private async Task<HttpResponseMessage> SendAsync(HttpMethod method, Uri url, HttpContent content, Token token, AuthenticationHeaderValue authorization = null)
		{
			var request = new HttpRequestMessage(method, url);
			request.Content = content;
			// Explicit credentials take precedence, and a token is turned into a header only when
			// none was passed.
			if (authorization == null && token != null)
			{
				authorization = new AuthenticationHeaderValue(token.AuthorizationHeaderValueScheme, token.AuthorizationHeaderValueParameter);
			}
			// A null value here sends the request with no Authorization header.
			request.Headers.Authorization = authorization;

			// Error status codes come back as ordinary responses, but exceptions thrown while
			// sending reach the caller. ConfigureAwait(false) keeps the continuation off the
			// caller's context.
			HttpResponseMessage response = await _httpClient.SendAsync(request).ConfigureAwait(false);

			// Tracing happens only after a response arrives, so failed sends are never traced.
			if (_configurationService.TraceBackendServiceHttpRequests)
			{
				Mvx.Trace("{0} {1} -> {2}", method, url, (int)response.StatusCode);
			}
			return response;
		}
	}
}
