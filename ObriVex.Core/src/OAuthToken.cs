/*
 * OAuth token mapped from the snake_case JSON keys of a token response, with local bookkeeping for
 * expiry. AccessToken is stored in the inherited Value, and the authorization header is built from
 * the scheme "Bearer" and that token. Expiry is computed from UpdatedOn plus ExpiresIn seconds.
 */
namespace ObriVex.Core
{
    using System;
    using Newtonsoft.Json;

    public class OAuthToken : Token
    {
        public OAuthToken()
        {
            // Deserialization also runs this constructor, and an UpdatedOn value in the JSON then
            // overwrites this stamp.
            UpdatedOn = DateTime.UtcNow;
        }

        [JsonProperty("access_token")]
		public string AccessToken
		{
			get
			{
				return Value;
			}


			set
			{
				Value = value;
			}
		}

        [JsonProperty("refresh_token")]
        public string RefreshToken { get; set; }

        [JsonProperty("expires_in")]
        public int ExpiresIn { get; set; }

        [JsonProperty("token_type")] 
        public string TokenType { get; set; } = "bearer";

		[JsonProperty("scope")]
		public string Scope { get; set; } = "read,write,trust";

		#region local

		/// <summary>
		/// Gets the time this oath token was retrieved or refreshed the last time.
		/// </summary>
		/// <value>The updated on.</value>
		public DateTime UpdatedOn { get; set; }

		[JsonIgnore]
		public override string AuthorizationHeaderValueScheme
		{
			get { return "Bearer"; }
		}

		[JsonIgnore]
		public override string AuthorizationHeaderValueParameter
		{
			get { return AccessToken; }
		}

		[JsonIgnore]
		public bool Expired
		{
			get {
				// Example: UpdatedOn 10:00:00 UTC with ExpiresIn 3600 expires at 11:00:00, so
				// Expired is true from 11:00:00 onwards.
				var expires = this.UpdatedOn.AddSeconds(this.ExpiresIn);
				return expires < DateTime.UtcNow; 
			}
		}

		#endregion

		public override int GetHashCode()
		{
			return AccessToken.GetHashCode();
		}

		public override string ToString()
		{
			return string.Format("[OAuthToken: AuthToken={0}, TokenType={1}, RefreshToken={2}, ExpiresIn={3}, Scope={4}, UpdatedOn={5}, Expired={6}]", AccessToken, TokenType, RefreshToken, ExpiresIn, Scope, UpdatedOn, Expired);
		}
    }
}
