using KiltaMobiili.BLL;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;

namespace KiltaMobiili.WebApi
{
    /// <summary>
    /// Kutsut OIDC/OAUTH2 identity serveriin, ilman bearer tokenia
    /// 
    /// kts
    /// https://stackoverflow.com/a/46710278/7797259
    /// </summary>
    public class OAuthApi : WebRepositoryBase<Kirjautumistiedot>
    {
        /// <summary>
        /// Liitetään Task seuraaviin pyyntöihin, jotta samaa taskia ei tarvitse käynnistää
        /// uudelleen erillisillä pyynnöillä
        /// </summary>
        private static Task<ApiResult<string>> _refreshTask;

        /// <summary>
        /// An empty controller name means paths such as "login" resolve straight under the API
        /// root, and no bearer token is attached.
        /// </summary>
        public OAuthApi(string webApiUrl)
        : base(webApiUrl, string.Empty)
        { }

        public async Task<ApiResult<string>> RegisterUser(Kirjautumistiedot kirjautumistiedot)
        {
            var json = SerializeEntity(kirjautumistiedot);
            return await PostDataAsync("register", null, json);
        }

        /// <summary>
        /// use one Task and await its results.
        /// https://stackoverflow.com/questions/28522285/run-same-task-only-once-and-await-for-completion-on-multiple-requests
        /// </summary>
        public async Task<ApiResult<string>> RefreshTokens(AuthenticationToken refreshToken)
        {
            // Callers that arrive while a refresh is running share the same task instead of
            // spending the refresh token twice. Once it has completed, the next call starts a new
            // refresh. The check and assignment are not locked, so concurrent first callers on
            // different threads can each start one.
            if (_refreshTask == null || _refreshTask.IsCompleted)
            {
                _refreshTask = Refresh(refreshToken);
            }
            // Later callers get the first caller's result even if they passed a different refresh
            // token.
            return await _refreshTask;
        }

        /// <summary>
        /// Käytä refresh tokenia ja haluttua scopea käyttöoikeustokenin
        /// uusimiseen.
        /// </summary>
        /// <returns></returns>
        private async Task<ApiResult<string>> Refresh(AuthenticationToken refreshToken)
        {
            // StatusCode is set only on success or on a parse failure; a failed request returns
            // this result with its default status. Result is never filled.
            var refreshResult = new ApiResult<string>();
            var response = await PostDataAsync("login", new Dictionary<string, string>
            {
                {"refresh_token", refreshToken.Data },
                {"grant_type", "refresh_token" }
            });

            if (response.StatusOk)
            {
                try
                {
                    // The token endpoint returns the tokens at the top level of the body, not
                    // wrapped in a result envelope.
                    var newTokens = JsonConvert.DeserializeObject<OAuthLoginModel>(response.Result);

                    // The new tokens are written straight into stored settings, not returned.
                    // Unlike a password login, no expiry is passed here.
                    OAuthManager.Instance().AuthenticationToken = new AuthenticationToken(newTokens.AccessToken, TokenType.Bearer);
                    OAuthManager.Instance().RefreshToken = new AuthenticationToken(newTokens.RefreshToken, TokenType.Refresh);

                    refreshResult.StatusCode = response.StatusCode;
                }
                catch (Exception)
                {
                    // Any deserialisation error, including a null model, ends up here; tokens
                    // already assigned before the failure stay stored.
                    refreshResult.StatusCode = ApiResultStatusCode.ParsingFailed;
                }
            }

            return refreshResult;
        }

        /// <summary>
        /// Saa OAuth-token 
        /// </summary>
        /// <returns>Authenticeksi tarvittavat tiedot</returns>
        public async Task<ApiResult<OAuthLoginModel>> GetTokensWithCredentials(
            string identifier, string password, string uniqueId = null, string grant_type = "password")
        {
            var newResult = new ApiResult<OAuthLoginModel>();

            // huom. Tokeniendpoint ei hyväksy urlencoded Content-typeä
            // Myös Urldecoding on annettava Hello Worldin välien poistamiseksi
            var credentials = new Dictionary<string, string>
            {
                {"username",identifier },
                {grant_type, WebUtility.UrlEncode(password)},
                {"grant_type",grant_type }
            };

            // deviceId is sent only when the caller supplies one.
            if (uniqueId != null)
            {
                credentials["deviceId"] = uniqueId;
            }

            ApiResult<string> response = await PostDataAsync($"login", credentials);

            // HttpStatusCode is copied even on failure, so callers can tell the server's reply
            // apart from transport errors.
            newResult.StatusCode = response.StatusCode;
            newResult.HttpStatusCode = response.HttpStatusCode;

            if (newResult.StatusOk)
            {
                // Jos id serverisä on väärin rakennettu, Clientillä voi myös olla ongelmia fättämisen kanssa
                try
                {
                    // tokenendpoint palauttaa access_Token ja refresh_Tokenin suoraan,
                    // ei "Result"-rakenteen alla    
                    newResult.Result = JsonConvert.DeserializeObject<OAuthLoginModel>(response.Result);
                }
                catch (Exception)
                {
                }
                // Covers both a swallowed exception and a body that deserialises to null, so
                // StatusOk is never true without a model.
                if (newResult.Result == null)
                {
                    newResult.StatusCode = ApiResultStatusCode.ParsingFailed;
                }
            }
            return newResult;
        }

        /// <summary>
        /// offline voi elää, mutta onnistuessa refreshtoken pitäisi aina tuhota
        /// </summary>
        /// <param name="refreshTokenData"></param>
        /// <returns></returns>
        public async Task<ApiResult<string>> Logout(string refreshTokenData)
        {
            // The raw refresh token string is serialised as a JSON string body.
            var json = SerializeEntity(refreshTokenData);

            return await PostDataAsync("logout", null, json);
        }
    }
}
