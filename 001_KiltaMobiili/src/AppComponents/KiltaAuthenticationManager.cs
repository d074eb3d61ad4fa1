/*
 * Manages the signed-in user through one shared instance obtained from GetInstance. The Taho
 * record and its token are loaded lazily from the local table, with the stored token decrypted, or
 * are set by a successful login, which writes the record back with the token encrypted.
 * InvalidateAuthentication ends the session through OAuth or the server, then deletes the stored
 * user and clears every local table and setting listed here. Reloading or validating against the
 * server invalidates on any failure except a connection error, so the cached session remains
 * usable offline.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using AutoMapper;
using KiltaMobiili.BLL;
using KiltaMobiili.DAL.Repositories;
using KiltaMobiili.Settings;
using KiltaMobiili.WebApi;
using Xamarin.Forms;

namespace KiltaMobiili.AppComponents {
    public class KiltaAuthenticationManager {

        /// <summary>
        /// Created by the first GetInstance call; the URL passed on any later call is ignored.
        /// </summary>
        protected static KiltaAuthenticationManager instance;

        protected string webApiUrl;

        private Taho _userData;

        /// <summary>
        /// Encrypts the token in SaveUserToLocalStorage and decrypts it in
        /// LoadUserFromLocalStorage, so both directions go through this one helper.
        /// </summary>
        CryptoHelper cryptoHelper;

        /// <summary>
        /// Maps Taho onto Taho, so CloneTaho and ReplaceUserDataByCloning can copy fields into an
        /// existing object.
        /// </summary>
        AutoMapper.MapperConfiguration _config;

        AuthenticationToken refreshToken;

        protected KiltaAuthenticationManager( string webApiUrl )
        {

            this.webApiUrl = webApiUrl;

            cryptoHelper = new CryptoHelper("YOUR-16-CHAR-KEY");

            _config = new AutoMapper.MapperConfiguration(cfg => {
                cfg.CreateMap<Taho, Taho>();
            });

        }

        public AuthenticationToken RefreshToken
        {
            get {

                // Built lazily from the persisted value. After the property is set to null, the
                // next read builds a new wrapper from the persisted setting, so this getter never
                // returns null.
                if ( refreshToken == null )
                {
                    refreshToken = new AuthenticationToken( PersistentSettings.RefreshToken, TokenType.Refresh );
                }

                return refreshToken;
            }
            set {

                refreshToken = value;

                // Setting null also clears the persisted setting, which is how logout removes the
                // refresh token.
                if ( value == null )
                {
                    PersistentSettings.RefreshToken = null;
                }
                else
                {
                    PersistentSettings.RefreshToken = refreshToken.Data;
                }

            }
        }

        AuthenticationToken authenticationToken;
        public AuthenticationToken AuthenticationToken
        {
            get
            {
                if ( authenticationToken == null )
                {
                    // UserData is read only for its side effect: loading a stored user also sets
                    // authenticationToken. If no user is stored, the token stays null.
                    var ud = UserData;
                }

                return authenticationToken;
            }
            set
            {
                authenticationToken = value;
            }
        }

        public Taho UserData
        {
            get
            {

                if ( _userData == null )
                {

                    _userData = LoadUserFromLocalStorage();

                    if (_userData != null)
                    {
                        // The token type is restored from the stored record, because
                        // SaveUserToLocalStorage writes it there.
                        authenticationToken = new AuthenticationToken(_userData.AuthToken, _userData.TokenType);
                    }
                }

                return _userData;

            }
            set
            {
                _userData = value;
            }
        }

        public bool UserIsAuthenticated
        {
            get
            {
                return AuthenticationToken != null;
            }
        }

        public bool HasRefreshToken
        {
            get
            {
                return ! string.IsNullOrWhiteSpace( RefreshToken.Data );
            }
        }

        public async Task<bool> DoLogin( string username, string password, bool oAuthLoginInUse = false )
        {
            var loginResult = await GetLoginResult(username, password, oAuthLoginInUse );
            if ( loginResult.StatusOk )
            {

                // SaveUserToLocalStorage reads AuthenticationToken, so the token must be set
                // before the save.
                UserData = loginResult.Result;

                AuthenticationToken = new AuthenticationToken(loginResult.Result.AuthToken, oAuthLoginInUse ? TokenType.OAuth : TokenType.Ordinary);

                SaveUserToLocalStorage( loginResult.Result );

            }

            return loginResult.StatusOk;

        }

        public async Task<ApiResult<Taho>> DoLoginGetResult(string username, string password, bool oAuthLoginInUse = false)
        {
            // Follows the same steps as DoLogin, but hands the whole result to the caller,
            // including its status on failure.
            var loginResult = await GetLoginResult(username, password, oAuthLoginInUse);
            if (loginResult.StatusOk)
            {

                UserData = loginResult.Result;

                AuthenticationToken = new AuthenticationToken(loginResult.Result.AuthToken, oAuthLoginInUse ? TokenType.OAuth : TokenType.Ordinary);

                SaveUserToLocalStorage(loginResult.Result);

            }

            return loginResult;

        }


        public static KiltaAuthenticationManager GetInstance( string webApiUrl = null )
        {
            return instance ?? ( instance = new KiltaAuthenticationManager( webApiUrl ) );
        }

        async Task<ApiResult<Taho>> GetLoginResult( string username, string password, bool oAuthLoginInUse = false )
        {
            return await new LoginManager( webApiUrl ).Login( username, password, oAuthLoginInUse, "password" );
        }

        public async Task InvalidateAuthentication()
        {
            // Does nothing when no user is either in memory or stored locally.
            if ( UserData != null )
            {
                var ctx = KiltaAppContext.Current;

                // An active OAuth session is logged out through OAuthManager. Otherwise the server
                // is called only when logoff is enabled and a connection is available.
                if (OAuthManager.Instance().IsInitialized)
                {
                    // Tässä ei tarvitse logouttaa backendista, koska se tapahtuu jo oAuth-managerin kutsussa.
                    // ReSharper disable once RedundantArgumentDefaultValue
                    await OAuthManager.Instance().Logout(false);
                }
                else if (ctx.Asetukset.ServerLogoffEnabled && ctx.NetworkHelper.IsConnectionAvailable())
                {
                    // Kutsu backendia, jos ollaan onlinessa, kirjaudutaan ulos ja backendissa on logoff käytössä.
                    await new TahoWebRepository(webApiUrl, AuthenticationToken).Logoff(UserData.TahoId);
                }

                var tahoRepo = new TahoRepository();
                tahoRepo.Delete(UserData);

                // The local cleanup runs whichever logout branch was taken, including when neither
                // was.
                DeleteAllLocalData();
                UserData = null;
                AuthenticationToken = null;

            }
        }

        private void DeleteAllLocalData()
        {
            RefreshToken = null;
            PersistentSettings.LastMessagesRequestTime = null;
            new AppResourceRepository().Clear();
            new FieldValueRepository().Clear();
            new HuomioRepository().Clear();
            new JasenetukategoriaRepository().Clear();
            new JasenetuRepository().Clear();
            new JasenmaksuRepository().Clear();
            new JasenyysRepository().Clear();
            new KayttajanAsetusRepository().Clear();
            new LinkkiRepository().Clear();
            new LocalDataItemRepository().Clear();
            new LuottamustoimiRepository().Clear();
            new MobiilijasenkorttiSisaltoRepository().Clear();
            new MobiiliviestiRepository().Clear();
            new RooliRepository().Clear();
            new TahoJasenpalvelukuvausRepository().Clear();
            new TahoRepository().Clear();
            new TapahtumaIlmoittautuminenRepository().Clear();
            new TapahtumaRepository().Clear();
            new YhdistyskuvaRepository().Clear();
            new YhteystietoRepository().Clear();
            var webViewHandler = DependencyService.Get<IWebViewHandler>();
            // The web view handler is optional; when none is registered, this step is skipped.
            webViewHandler?.ClearWebView();
        }

        public async Task ReloadUserData()
        {

            // Assumes a user is loaded; UserData must not be null here.
            var result = await new TahoWebRepository(webApiUrl, AuthenticationToken).Get(UserData.TahoId);
            // On success the record is replaced and saved. Any failure other than a connection
            // error invalidates the session, while a connection error keeps the cached user for
            // offline use.
            if ( result.StatusOk )
            {
                UserData = result.Result;

                SaveUserToLocalStorage( result.Result );
            }
            else if (result.StatusCode != ApiResultStatusCode.ConnectionError)
            {
                //clear the user data
                await InvalidateAuthentication();
            }

        }

        public async Task<Taho> CheckIfLoginCredentialsAreStillValid( int TahoId, string authToken )
        {

            var result = await new LoginManager( webApiUrl ).OnkoKirjautuminenVoimassa( TahoId, authToken );

            if ( result.StatusOk )
            {
                return result.Result;
            }
            else
            {
                // Follows the same rule as ReloadUserData, and the failed result's value is still
                // returned to the caller.
                if (result.StatusCode != ApiResultStatusCode.ConnectionError)
                {
                    //clear the user data
                    await InvalidateAuthentication();
                }

                return result.Result;
            }

        }

        public async Task<bool> RegisterUser( string jasennumero, string email, string puhelin, string postinumero )
        {
            return await new LoginManager( webApiUrl ).RegisterUser( jasennumero, email, puhelin, postinumero );
        }

        public async Task<bool> IsExistingUser( string jasennumero, string email, string puhelin, string hetunLoppu )
        {
            return await new LoginManager( webApiUrl ).OnkoKayttajaRekisterissa( jasennumero, email, puhelin, hetunLoppu );
        }

        private Taho LoadUserFromLocalStorage()
        {

            TahoRepository repo = new TahoRepository();
            if( repo.IsConnected() )
            {

                Taho query_result = null;

                var results = repo.GetAll();

                //for extra security check that the auth token is not null
                var query = results.Where(x => x.AuthToken != null);

                // Only a single row with a token is used. For example, two rows with tokens give a
                // count of 2, so the whole table is cleared and null is returned, which forces a
                // new login.
                if (query.Count() == 1)
                {
                    query_result = query.First();
                }
                else if (query.Count() > 1)
                {
                    repo.Clear();
                }

                if (query_result != null)
                {
                    //decrypt stored token
                    query_result.AuthToken = cryptoHelper.DecryptString( query_result.AuthToken );
                }
                else
                {
                    // Resets the in-memory user when no usable row was found.
                    UserData = null;
                }

                return query_result;

            }
            return null;

        }

        private async void ClearAuthentication()
        {
            await InvalidateAuthentication();
        }

        public void SaveUserDataToLocalStorage()
        {
            SaveUserToLocalStorage(UserData);
        }

        public void SaveUserToLocalStorage( Taho taho )
        {

            // Assumes AuthenticationToken is set. The record holds the encrypted token just long
            // enough for only the ciphertext to be written to the table.
            TahoRepository repo = new TahoRepository();
            
            //encrypt the auth token for storing
            taho.AuthToken = cryptoHelper.EncryptString( AuthenticationToken.Data );

            taho.TokenType = AuthenticationToken.Type;
            // After the write, the plaintext token is put back, so the in-memory record, which may
            // be UserData itself, stays usable for API calls.
            repo.AddOrUpdate( taho );

            //only replace after storing
            taho.AuthToken = AuthenticationToken.Data;
        }

        public void CloneTaho( Taho target, Taho source )
        {
            // Copies the source fields into target in place, so every reference to target sees the
            // new values.
            IMapper mapper = new Mapper( _config );
            mapper.Map<Taho, Taho>( source, target );
        }

        public void ReplaceUserDataByCloning( Taho source )
        {
            IMapper mapper = new Mapper( _config );
            // Overwrites the current user object in place rather than swapping it, so existing
            // references to UserData stay valid; UserData must not be null.
            mapper.Map<Taho, Taho>( source, UserData );
        }

    }
}
