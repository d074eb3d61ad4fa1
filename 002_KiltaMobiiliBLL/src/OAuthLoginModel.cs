/*
 * Maps OAuth token-response fields onto properties. Unlike LoginData, expires_in is read as an
 * int, so a non-numeric value fails to deserialize.
 */
using Newtonsoft.Json;

namespace KiltaMobiili.BLL
{
	public class OAuthLoginModel
	{
		[JsonProperty("access_token")]
		public string AccessToken { get; set; }

		[JsonProperty("token_type")]
		public string TokenType { get; set; }

		[JsonProperty("expires_in")]
		public int Expires { get; set; }

		[JsonProperty("refresh_token")]
		public string RefreshToken { get; set; }
	}
}
