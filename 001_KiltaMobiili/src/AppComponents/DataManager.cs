/*
 * Caches web API results in memory for a fixed lifetime, so repeated reads inside that window skip
 * the network. Each public fetch method checks its own cache key through GetValue, builds a
 * repository on a miss or expiry, and stores the result with SetValue only when the call
 * succeeded, so a failed call is retried on the next read. Every repository is built with the URL,
 * token and tahoId given to the constructor.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using KiltaMobiili.AppComponents.Repositories;
using KiltaMobiili.BLL;
using KiltaMobiili.WebApi;

namespace KiltaMobiili.AppComponents
{
    public class DataManager
    {

        public static DataManager Instance { get; set; }

        protected readonly string webApiUrl;
        protected readonly AuthenticationToken authToken;
        protected readonly int tahoId;

        protected readonly TimeSpan dataLifeTime;

        public DataManager(string webApiUrl, AuthenticationToken authToken, int tahoId, TimeSpan dataLifeTime)
        {
            this.webApiUrl = webApiUrl;
            this.authToken = authToken;
            this.tahoId = tahoId;
            this.dataLifeTime = dataLifeTime;
        }

        private Dictionary<string, CacheEntry> dataContent = new Dictionary<string, CacheEntry>();

        protected T GetValue<T>(string key) where T : class
        {
            if (dataContent.ContainsKey(key) == false)
            {
                return null;
            }

            CacheEntry cacheEntry = dataContent[key];
            // Expiry is strict. With a five-minute lifetime, an entry read at exactly five minutes
            // is still returned, while one read at six minutes is removed and null is returned,
            // which forces a new fetch.
            if (DateTime.Now - cacheEntry.Created > dataLifeTime)
            {
                dataContent.Remove(key);
                return null;
            }

            // The cast throws if the key was stored with a different type, so each key must be
            // read with the type it was saved as.
            return (T)cacheEntry.Data;
        }

        protected void SetValue(string key, object value)
        {
            CacheEntry cacheEntry = new CacheEntry();
            cacheEntry.Created = DateTime.Now;
            cacheEntry.Data = value;
            // Overwrites any earlier entry under the key and restarts its lifetime.
            dataContent[key] = cacheEntry;
        }

        public Dictionary<string, string> AppResources { get; set; }
        
        public virtual async Task<ApiResult<IEnumerable<Jasenyys>>> HaeKayttajanJasenyydet()
        {
            const string key = "jasenyydet";
            var apiResult = GetValue<ApiResult<IEnumerable<Jasenyys>>>(key);
            if (apiResult == null)
            {
                var repository = new JasenyysUnifiedRepository(webApiUrl, authToken, tahoId);
                apiResult = await repository.HaeKayttajanJasenyydet(true);
                if (apiResult.StatusOk)
                    SetValue(key, apiResult);
            }
            return apiResult;
        }

        public virtual async Task<ApiResult<IEnumerable<KayttajanAsetus>>> HaeKayttajanAsetukset()
        {
            const string key = "kayttajanasetukset";
            var apiResult = GetValue<ApiResult<IEnumerable<KayttajanAsetus>>>(key);
            if (apiResult == null)
            {
                var repository = new KayttajanAsetusUnifiedRepository(webApiUrl, authToken, tahoId);
                apiResult = await repository.HaeKayttajanAsetukset();
                if (apiResult.StatusOk)
                    SetValue(key, apiResult);
            }
            return apiResult;
        }

    }
}
