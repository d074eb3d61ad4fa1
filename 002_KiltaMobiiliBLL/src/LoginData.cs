/*
 * Maps the access_token, refresh_token, token_type and expires_in JSON fields onto properties with
 * other names. expires_in is kept as a string here.
 */
using Newtonsoft.Json;

namespace KiltaMobiili.BLL
{
	public class LoginData
	{
		[JsonProperty(PropertyName = "access_token")]
		public string AuthToken { get; set; }

		[JsonProperty(PropertyName = "refresh_token")]
		public string RefreshToken { get; set; }

		[JsonProperty(PropertyName = "token_type")]
		public string TokenType { get; set; }

		[JsonProperty(PropertyName = "expires_in")]
		public string Expires { get; set; }
	}
}
