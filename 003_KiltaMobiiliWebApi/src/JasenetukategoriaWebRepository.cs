/*
 * Fetches Jasenetukategoria lists from the Jasenetukategoria controller and records the use of a
 * member benefit. The member id, language flag and language code given at construction decide
 * which GetAll overload the Hae methods run. With the flag on, the language code is sent and the
 * member id argument is 0. With it off, the stored member id is passed and no lang parameter goes
 * out. The two booleans select which scopes of categories the query asks for, and association ids
 * travel as a comma-separated list.
 */
using KiltaMobiili.BLL;

using KT.Utils.Mobile;

using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace KiltaMobiili.WebApi
{
    /// <summary>
    /// Repository for JasenetukategoriaEntity
    /// </summary>
    public class JasenetukategoriaWebRepository : WebRepositoryBase<Jasenetukategoria>
    {

        /// <summary>
        /// Fixed at construction. HaeJasenetukategoriat, HaeLiitonJasenetukategoriat and
        /// HaeYhdistystenJasenetukategoriat branch on it, while HaeAlueellisetJasenetukategoriat
        /// ignores it and always sends jasenId.
        /// </summary>
        private bool kieliasetuksetKaytossa;
        private string lang;
        private int jasenId;
        public JasenetukategoriaWebRepository(string webApiUrl, AuthenticationToken authToken, int jasenId = 0, bool kieliasetuksetKaytossa = false, string lang = null) : base(webApiUrl, "Jasenetukategoria", authToken)
        {
            this.kieliasetuksetKaytossa = kieliasetuksetKaytossa;
            this.lang = lang;
            this.jasenId = jasenId;
        }

        /// <summary>
        /// Puts the caller's access token in the query string itself. The body is deserialized as a
        /// collection only on success; a failure returns just the status code and no result.
        /// </summary>
        public async Task<ApiResult<IEnumerable<Jasenetukategoria>>> GetAll(string accessToken)
        {
            var result = await ReadDataAsync(controllerName + "/?authToken=" + accessToken);
            if (result.StatusOk)
            {
                return DeserializeCollection(result.Result);
            }
            return new ApiResult<IEnumerable<Jasenetukategoria>> { StatusCode = result.StatusCode };

        }

        public async Task<ApiResult<IEnumerable<Jasenetukategoria>>> GetAll(bool liitto, bool yhdistykset, IEnumerable<int> yhdistysIdt, int jasenId)
        {
            // Null ids give an empty yhdistysIdt= value, and the booleans interpolate as True or
            // False.
            string yhdistysIdtCSV = yhdistysIdt != null ? CollectionUtils.CollectionToCsv(yhdistysIdt, ",") : null;

            return await GetAll(jasenId, null, $"liitto={liitto}&yhdistykset={yhdistykset}&yhdistysIdt={yhdistysIdtCSV}");
        }


        public async Task<ApiResult<IEnumerable<Jasenetukategoria>>> GetAll(bool liitto, bool yhdistykset, IEnumerable<int> yhdistysIdt, string lang)
        {
            string yhdistysIdtCSV = yhdistysIdt != null ? CollectionUtils.CollectionToCsv(yhdistysIdt, ",") : null;

            return await GetAll(0, null, $"liitto={liitto}&yhdistykset={yhdistykset}&yhdistysIdt={yhdistysIdtCSV}&lang={lang}");
        }

        public async Task<ApiResult<IEnumerable<Jasenetukategoria>>> GetAllWithAlue(int alueId, int jasenId)
        {
            // Both scope flags are false and the id list is empty, so only the area id narrows the
            // query.
            return await GetAll(jasenId, null, $"liitto=false&yhdistykset=false&yhdistysIdt=&alueId={alueId}");
        }

        /// <summary>
        /// Käytä jäsenetua
        /// </summary>
        /// <param name="palveluntarjoajaId">Palveluntarjoajan Id</param>
        /// <param name="jasenId">Jäsenen Id</param>
        /// <returns>API-kutsun tila</returns>
        public async Task<ApiResult<string>> KaytaJasenetu(int palveluntarjoajaId, int jasenId)
        {
            // AuthToken interpolates through its ToString, which returns Data. The empty
            // dictionary makes the POST carry no form fields.
            string url = $"{controllerName}/{palveluntarjoajaId}?jasenId={jasenId}&authToken={AuthToken}";
            return await PostDataAsync(url, new Dictionary<string, string>());
        }

        /// <summary>
        /// Request all Jasenetukategoria entities with given access token
        /// </summary>
        /// <returns>Result structure</returns>

        public async Task<ApiResult<IEnumerable<Jasenetukategoria>>> HaeJasenetukategoriatZalberiaille(string accessToken)
        {
            return await GetAll(accessToken);
        }

        public async Task<ApiResult<IEnumerable<Jasenetukategoria>>> HaeJasenetukategoriat(IEnumerable<int> yhdistysIdt)
        {

            if (kieliasetuksetKaytossa)
            {
                return await GetAll(true, true, yhdistysIdt, lang);
            }

            return await GetAll(true, true, yhdistysIdt, jasenId);

        }

        public async Task<ApiResult<IEnumerable<Jasenetukategoria>>> HaeLiitonJasenetukategoriat()
        {
            if (kieliasetuksetKaytossa)
            {
                return await GetAll(true, false, null, lang);
            }
            return await GetAll(true, false, null, jasenId);
        }

        public async Task<ApiResult<IEnumerable<Jasenetukategoria>>> HaeAlueellisetJasenetukategoriat(int alue)
        {
            return await GetAllWithAlue(alue, jasenId);
        }

        public async Task<ApiResult<IEnumerable<Jasenetukategoria>>> HaeYhdistystenJasenetukategoriat(IEnumerable<int> yhdistysIdt)
        {
            if (kieliasetuksetKaytossa)
            {
                return await GetAll(false, true, yhdistysIdt, lang);
            }
            return await GetAll(false, true, yhdistysIdt, jasenId);
        }
    }
}
