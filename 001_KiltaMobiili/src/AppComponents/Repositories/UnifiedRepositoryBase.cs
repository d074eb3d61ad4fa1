using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using KiltaMobiili.BLL;
using KiltaMobiili.WebApi;

namespace KiltaMobiili.AppComponents.Repositories
{
    public abstract class UnifiedRepositoryBase<T>
    {
        /// <summary>
        /// Palvelimen osoite, johon tehdään kutsuja (pitää olla olemassa)
        /// </summary>
        protected readonly string WebApiUrl;

        /// <summary>
        /// Kirjautunut käyttäjä, jonka puolesta kutsuja tehdään (voi olla tyhjä, mutta pitää olla olemassa).
        /// </summary>
        protected readonly AuthenticationToken AuthToken;

        private NetworkHelper _networkHelper;

        protected UnifiedRepositoryBase(string webApiUrl, string authToken)
        {
            AuthToken = new AuthenticationToken(authToken, TokenType.AccessToken);
            WebApiUrl = webApiUrl;
        }

        protected UnifiedRepositoryBase(string webApiUrl, AuthenticationToken authToken)
        {
            AuthToken = authToken;
            WebApiUrl = webApiUrl;
        }

        protected NetworkHelper NetworkHelper => _networkHelper ?? (_networkHelper = new NetworkHelper());

        /// <param name="webLoadAction">
        /// Funktio, joka lataa entiteetit web API:sta.
        /// </param>
        /// <param name="localLoadAction">
        /// Funktio, joka hakee entiteetit sovelluksen tietokannasta.
        /// </param>
        /// <param name="saveToLocalCacheAction">
        /// Funktio, joka tallentaa entiteetit sovelluksen tietokantaan.
        /// </param>
        /// <param name="reloadFromWebApi">
        /// Ladataanko tiedot nimenomaan web API:sta. 
        /// Oletuksena tiedot ladataan vain, jos ne eivät ole sovelluksen paikallisessa tietokannassa. 
        /// </param>
        protected async Task<ApiResult<IEnumerable<T>>> LoadEntities(Func<Task<ApiResult<IEnumerable<T>>>> webLoadAction, Func<IEnumerable<T>> localLoadAction, Action<IEnumerable<T>> saveToLocalCacheAction, bool reloadFromWebApi)
        {
            IEnumerable<T> localResult = null;
            ApiResult<IEnumerable<T>> result = null;
            if (!reloadFromWebApi)
            {
                localResult = localLoadAction();
            }

            if (reloadFromWebApi || !localResult.Any())
            {
                if (NetworkHelper.IsConnectionAvailable())
                {
                    result = await webLoadAction();
                }
            }

            if (result == null || !result.StatusOk)
            {
                if (localResult == null)
                {
                    localResult = localLoadAction();
                }

                return new ApiResult<IEnumerable<T>>
                {
                    Result = localResult,
                    StatusCode = ApiResultStatusCode.ServerError,
                };
            }

            saveToLocalCacheAction(result.Result);
            return result;
        }

        protected async Task<ApiResult<T>> LoadEntity(Func<Task<ApiResult<T>>> webLoadFunc, Func<T> localStorageLoadFunc, Action<T> saveFunc, bool reloadFromWebApi)
        {
            ApiResult<T> result = null;
            if (reloadFromWebApi && NetworkHelper.IsConnectionAvailable())
            {
                result = await webLoadFunc();
            }

            if (result == null || !result.StatusOk)
            {
                var localResult = localStorageLoadFunc();
                return new ApiResult<T>
                {
                    Result = localResult,
                    StatusCode = ApiResultStatusCode.ServerError,
                };
            }

            saveFunc(result.Result);
            return result;
        }

        /// <param name="saveLocalOnWebError">
        /// Tallennetaanko tiedot paikalliseen tietokantaan myös silloin, kun Web API:sta saatu virhevastaus.
        /// </param>
        public async Task<bool> SaveEntity(T entity, Func<T, Task<ApiResult<object>>> webSaveAction, Action<T> localSaveAction, bool saveLocalOnWebError = false)
        {
            var webSaved = (await webSaveAction(entity)).StatusOk;
            if(webSaved || saveLocalOnWebError)
            {
                localSaveAction(entity);
            }

            return webSaved;
        }
    }
}
