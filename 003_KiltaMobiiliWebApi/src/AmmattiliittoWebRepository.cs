using KiltaMobiili.BLL;

using System.Collections.Generic;
using System.Threading.Tasks;

namespace KiltaMobiili.WebApi
{
    /// <summary>
    /// Repository for Ammattiliitto-entity
    /// </summary>

    public class AmmattiliittoWebRepository : WebRepositoryBase<Ammattiliitto>
    {
        /// <summary>
        /// Repository for Ammattiliitto-entity
        /// </summary>
        /// <param name="webApiUrl">Web Api server url</param>
        /// <param name="authToken">Authentication token for request</param>
        public AmmattiliittoWebRepository(string webApiUrl, AuthenticationToken authToken) : base(webApiUrl, "ammattiliitto", authToken)
        {


        }




        /// <summary>
        /// Request all Ammattiliitto-entities
        /// </summary>
        /// <returns>Result structure that IEnumerable with Ammattiliitto entities</returns>
        public async Task<ApiResult<IEnumerable<Ammattiliitto>>> GetAll()
        {
            // Passes a fixed 0 as the id, so every caller gets the same list whoever is signed in.
            return await GetAll(0);

        }
    }
}
