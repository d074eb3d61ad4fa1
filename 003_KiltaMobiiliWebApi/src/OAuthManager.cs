using KiltaMobiili.BLL;
using KiltaMobiili.WebApi.Settings;
using System.Net;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace KiltaMobiili.WebApi
{
    /// <summary>
    /// OAuth-managerit tunteva singleton
    /// new OAuthManager() ei ole sallittu.
    /// </summary>
    public class OAuthManager
    {
        public string webApiUrl;

        private static OAuthManager instance;

        private OAuthManager(string webApiUrl)
        {
            this.webApiUrl = webApiUrl;
        }

        /// <summary>
        /// The arguments take effect only on the first call; later calls ignore webApiUrl, so a
        /// first call without a url leaves IsInitialized false for good. app is unused here.
        /// </summary>
        public static OAuthManager Instance(string webApiUrl = null, Application app = null)
        {
            if (instance == null)
            {
                instance = new OAuthManager(webApiUrl);
            }
            return instance;
        }

        /// <summary>
        /// True if the OAuthManager is initalized
        /// </summary>
        public bool IsInitialized => webApiUrl != null;

        /// <summary>
        /// True if there are tokens in settings
        /// </summary>
        public bool HasTokens => RefreshToken != null && AuthenticationToken != null;

        /// <summary>
        /// Store and readily get the RefreshToken for user
        /// </summary>
        public AuthenticationToken RefreshToken
        {
            // Tokens live in PersistentSettings, so they survive restarts and are shared by every
            // reader of the settings.
            get => PersistentSettings.RefreshToken;
            set => PersistentSettings.RefreshToken = value;
        }

        /// <summary>
        /// Store and readily get the authentication token for user
        /// </summary>
        public AuthenticationToken AuthenticationToken
        {
            get => PersistentSettings.BearerToken;
            set => PersistentSettings.BearerToken = value;
        }

        /// <summary>
        /// Store and readily get the saved userdata
        /// </summary>
        public Taho UserData
        {
            get => PersistentSettings.UserData;
            set => PersistentSettings.UserData = value;
        }

        /// <summary>
        /// Login with credentials, saves the asynctokenprovider if login succeeds
        /// </summary>
        /// <param name="identifier"></param>
        /// <param name="password"></param>
        /// <returns>Returns the WebAPIs http status code as part of the enum</returns>
        public async Task<HttpStatusCode> LoginWithCredentials(string identifier, string password, string uniqueId = null)
        {
            // bearer auth ei tarvitse
            var oauthApi = new OAuthApi(webApiUrl);
            // Uses the default "password" grant.
            var result = await oauthApi.GetTokensWithCredentials(identifier, password, uniqueId);

            // Onnistutaan vain jos tokenit saadaan
            if (result.StatusOk)
            {
                // Tallennetaan saadut tokenit
                AuthenticationToken = new AuthenticationToken(result.Result.AccessToken, TokenType.Bearer, result.Result.Expires);
                // The refresh token is stored with the same expiry as the access token.
                RefreshToken = new AuthenticationToken(result.Result.RefreshToken, TokenType.Refresh, result.Result.Expires);
            }

            // A successful status with an unparsable body returns the server's status code while
            // no tokens are saved.
            return result.HttpStatusCode;
        }

        /// <param name="kirjautumistiedot"></param>
        /// <returns>Returns the WebAPIs http status code as part of the enum</returns>
        public async Task<HttpStatusCode> RegisterWithDetails(Kirjautumistiedot kirjautumistiedot)
        {
            var oauthApi = new OAuthApi(webApiUrl);
            var kayttoliittymaApiResult = await oauthApi.RegisterUser(kirjautumistiedot);

            return kayttoliittymaApiResult.HttpStatusCode;
        }

        /// <summary>
        /// Close the Web Api session
        /// </summary>
        /// <param name="navigateToLogin">Navigates to login on logout</param>
        public async Task<HttpStatusCode> Logout(bool navigateToLogin=false)
        {
            var oauthApi = new OAuthApi(webApiUrl);

            // Throws if no refresh token is stored. The server response is not checked: local
            // tokens and user data are always cleared afterwards, so logout also works offline.
            var result = await oauthApi.Logout(RefreshToken.Data);

            AuthenticationToken = null;
            RefreshToken = null;
            UserData = null;

            if (navigateToLogin)
            {
                // Runs only after the stored session is cleared, so the root page sees a
                // signed-out state.
                await Application.Current.MainPage.Navigation.PopToRootAsync();
            }

            return result.HttpStatusCode;
        }
    }
}
