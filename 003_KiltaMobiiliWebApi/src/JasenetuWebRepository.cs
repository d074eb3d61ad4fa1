using KiltaMobiili.BLL;

using System.Collections.Generic;
using System.Threading.Tasks;

namespace KiltaMobiili.WebApi
{
    /// <summary>
    /// Repository for Jasenetu-entity
    /// </summary>
    public class JasenetuWebRepository : WebRepositoryBase<Jasenetu>
    {
        /// <summary>
        /// Repository for Jasenetu-entity
        /// </summary>
        /// <param name="webApiUrl">Web Api server url</param>
        /// <param name="authToken">Authentication token for request</param>
        public JasenetuWebRepository(string webApiUrl, AuthenticationToken authToken) : base(webApiUrl, "Jasenetu", authToken)
        {


        }

        /// <summary>
        /// Request all Jasenetu entities related to given id
        /// </summary>
        /// <param name="palvelukuvausId">Desired Palvelukuvaus Id</param>
        /// <returns>Result structure</returns>
        public async Task<ApiResult<IEnumerable<Jasenetu>>> GetAll(int palvelukuvausId)
        {
            // Sends 0 as the id; the service description id goes in the query string.
            return await GetAll(0, null, $"palvelukuvausId={palvelukuvausId}");

        }

        public async Task<ApiResult<IEnumerable<Jasenetu>>> GetAll(int palvelukuvausId, string lang)
        {
            // Same as above, with the language added to the query string.
            return await GetAll(0, null, $"palvelukuvausId={palvelukuvausId}&lang={lang}");
        }
    }
}
