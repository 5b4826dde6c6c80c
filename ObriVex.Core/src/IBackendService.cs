using System;
using MvvmCross.Platform;
using System.Collections.Generic;
using ModernHttpClient;
using System.Net.Http.Headers;
using System.IO;
using System.Threading.Tasks;
using System.Net.Http;

namespace ObriVex.Core
{
	/// <summary>
	/// Every verb takes an optional Token; when it is null, the request is sent without one.
	/// </summary>
	public interface IBackendService
	{
		Task<HttpResponseMessage> GetAsync (Uri url, Token token = null);

		Task<HttpResponseMessage> PostFormEncodedDictionaryAsync (Uri url, IDictionary<string, string> args, Token token = null);

		/// <summary>
		/// Only this verb also accepts HTTP basic credentials as a user name and password; the
		/// OAuth login and refresh pass theirs as a token to the form-encoded verb.
		/// </summary>
		Task<HttpResponseMessage> PostJsonStringAsync(
			Uri url,
			string argsAsJson = "",
			Token token = null,
			string httpBasicAuthUsername = null,
			string httpBasicAuthPassword = null
		);

		Task<HttpResponseMessage> PostDataAsync(
			Uri url,
			Stream data,
			Token token = null
		);

		/// <summary>
		/// Uploads a stream as a single named form part carrying the given filename and MIME type.
		/// </summary>
		Task<HttpResponseMessage> PostMultipartFormDataAsync(
			Uri url,
			string postParameterName,
			Stream data,
			string filename,
			string mimeType,
			Token token = null
		);

		Task<HttpResponseMessage> PutJsonStringAsync(
			Uri url,
			string argsAsJson = "",
			Token token = null
		);

		Task<HttpResponseMessage> DeleteAsync(Uri url, Token token = null);
	}
}
