using KiltaMobiili.BLL;

namespace KiltaMobiili.WebApi
{
    /// <summary>
    /// Holds a token string together with its type and expiry; other repositories check the type to
    /// decide whether to send it in the query string.
    /// </summary>
    public class AuthenticationToken
    {
        public AuthenticationToken()
        {

        }
        /// <summary>
        /// Expiration defaults to 0 when the caller gives no expiry, and the type to AccessToken
        /// (as UnifiedRepositoryBase gives a token passed as a string).
        /// </summary>
        public AuthenticationToken(string data, TokenType type = TokenType.AccessToken, int expiration = 0)
        {
            Data = data;
            Type = type;
            Expiration = expiration;
        }


        public TokenType Type { get; set; }

        public int Expiration { get; set; }

        public string Data { get; set; }

        /// <summary>
        /// Returns the raw token, so interpolating the object into a URL writes just Data, or
        /// nothing when Data is null.
        /// </summary>
        public override string ToString()
        {
            return Data;
        }


    }
}
