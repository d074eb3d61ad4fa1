/*
 * Signs a user in, registers a user, checks whether a user exists and checks whether a login is
 * still valid, all through the shared base repository. Login has two paths. With OAuth on, it
 * posts credentials to the Login controller, then fetches the Taho from the taho endpoint with the
 * returned token as a Bearer header, and copies the access token, its expiry and the refresh token
 * onto the Taho. Otherwise it sends the username and password in a GET query. The register and
 * lookup calls turn a JSON Result member into a boolean and return false when the request fails.
 */
using KiltaMobiili.BLL;

using Newtonsoft.Json;

using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace KiltaMobiili.WebApi
{
    /// <summary>
    /// Handles login functions
    /// </summary>

    public class LoginManager : WebRepositoryBase<Taho>
    {
        /// <summary>
        /// Handles login functions
        /// </summary>
        public LoginManager(string webApiUrl) : base(webApiUrl, "Login", string.Empty)
        {

        }

        /// <summary>
        /// Login with given credentials and get Taho as returnvalue
        /// </summary>
        /// <param name="username">Username aka jasennumero</param>
        /// <param name="password">Password</param>
        public async Task<ApiResult<Taho>> Login(string username, string password, bool oAuthLoginInUse = false, string grant_type = "password")
        {
            // If the OAuth post fails, this keeps the post's result, so its status code is what
            // the caller gets.
            ApiResult<string> result = new ApiResult<string>();
            LoginData loginData = null;
            if (oAuthLoginInUse)
            {
                // The password is stored under the key named by grant_type. With the default
                // "password" grant, the form carries username, password and grant_type; another
                // grant type would send the secret under that key instead.
                var parametersToSend = new Dictionary<string, string>
                {
                    ["username"] = username,
                    [grant_type] = password,
                    ["grant_type"] = grant_type
                };

                result = await PostDataAsync(controllerName, parametersToSend);


                if (result.StatusOk)
                {
                    loginData = JsonConvert.DeserializeObject<LoginData>(result.Result);

                    //Sama tokeni käyttöön
                    var headers = new Dictionary<string, string>
                    {
                      ["Authorization"] = "Bearer " + loginData.AuthToken,
                    };

                    // The Bearer header is set explicitly because this manager was constructed
                    // with an empty string in place of a token.
                    result = await ReadDataAsync("taho", headers);

                }
            }
            else
            {
                // Only the password is URL-encoded here; the username enters the query as given.
                result = await ReadDataAsync(controllerName + "?username=" + username + "&password=" + System.Net.WebUtility.UrlEncode(password));
            }

            if (result.StatusOk)
            {

                var apiResult = DeserializeData(result.Result);

                // loginData is set only after a successful OAuth post, so the plain path returns
                // the Taho exactly as deserialized.
                if (loginData != null)
                {
                    apiResult.Result.AuthToken = loginData.AuthToken;
                    // Expires is a count of seconds held as text: for example, "3600" sets the
                    // expiry one hour after the local clock's current time. Text that is not a
                    // number makes double.Parse throw.
                    apiResult.Result.AccessTokenVoimassaAsti = DateTime.Now.AddSeconds(double.Parse(loginData.Expires));
                    apiResult.Result.RefreshToken = loginData.RefreshToken;
                }

                return apiResult;
            }

            return new ApiResult<Taho> { StatusCode = result.StatusCode };

        }




        /// <summary>
        /// Rekisteröidy käyttäjäksi annetuilla autentikointitiedoilla
        /// </summary>
        /// <param name="jasennumero"></param>
        /// <param name="email"></param>
        /// <param name="puhelin"></param>
        /// <param name="postinumero"></param>
        /// <returns>Rekisteröinnin tulos: true/false</returns>
        public async Task<bool> RegisterUser(string jasennumero, string email, string puhelin, string postinumero)
        {

            // Values are URL-encoded, so an address containing '+' or '&' reaches the server as given.
            var result = await ReadDataAsync("register?jasennumero=" + System.Net.WebUtility.UrlEncode(jasennumero) + "&email=" + System.Net.WebUtility.UrlEncode(email) + "&puhelin=" + System.Net.WebUtility.UrlEncode(puhelin) + "&postinumero=" + System.Net.WebUtility.UrlEncode(postinumero));
            bool rekisteroity = false;

            if (result.StatusOk)
            {
                rekisteroity = ParseResultFromData(result.Result);
            }

            return rekisteroity;
        }

        /// <summary>
        /// Tarkastetaan löytyykö käyttäjää annetuilla autentikointitiedoilla
        /// </summary>
        /// <param name="jasennumero"></param>
        /// <param name="email"></param>
        /// <param name="puhelin"></param>
        /// <returns>Löytyikö käyttäjä: true/false</returns>
        public async Task<bool> OnkoKayttajaRekisterissa(string jasennumero, string email, string puhelin, string hetunLoppu)
        {
            var result = await ReadDataAsync(controllerName + "?OnkoKayttajaRekisterissa&jasennumero=" + System.Net.WebUtility.UrlEncode(jasennumero) + "&email=" + System.Net.WebUtility.UrlEncode(email) + "&puhelin=" + System.Net.WebUtility.UrlEncode(puhelin) + "&hetunLoppu=" + System.Net.WebUtility.UrlEncode(hetunLoppu));
            bool onkoKayttaja = false;

            if (result.StatusOk)
            {

                onkoKayttaja = ParseResultFromData(result.Result);

            }

            return onkoKayttaja;
        }

        public async Task<ApiResult<Taho>> OnkoKirjautuminenVoimassa(int tahoId, string authToken)
        {
            var result = await ReadDataAsync($"{controllerName}?tahoId={tahoId}&authToken={authToken}");
            if (result.StatusOk)
            {
                return DeserializeData<Taho>(result.Result);
            }

            // This failure result also carries the HTTP status code, which Login's failure result
            // leaves unset.
            return new ApiResult<Taho>
            {
                StatusCode = result.StatusCode,
                HttpStatusCode = result.HttpStatusCode
            };
        }

        /// <summary>
        /// Deserialisoi json-muotoisen datan
        /// </summary>
        /// <param name="data"></param>
        /// <returns>Result from JSON object</returns>
        private bool ParseResultFromData(string data)
        {
            // Expects an object with a Result member, so {"Result": true} gives true. A body
            // without a Result key throws KeyNotFoundException.
            Dictionary<string, object> jsonData = JsonConvert.DeserializeObject<Dictionary<string, object>>(data);
            return Convert.ToBoolean(jsonData["Result"]);
        }
    }
}
