using KiltaMobiili.BLL;

using System.Collections.Generic;
using System.Threading.Tasks;

namespace KiltaMobiili.WebApi
{
    /// <summary>
    /// Repository for Ammattinimike-entity
    /// </summary>

    public class AmmattinimikeWebRepository : WebRepositoryBase<Ammattinimike>
    {
        /// <summary>
        /// Repository for Ammattinimike-entity
        /// </summary>
        /// <param name="webApiUrl">Web Api server url</param>
        /// <param name="authToken">Authentication token for request</param>
        public AmmattinimikeWebRepository(string webApiUrl, AuthenticationToken authToken) : base(webApiUrl, "ammattinimike", authToken)
        {


        }


        /// <summary>
        /// Request all Ammattinimike-entities
        /// </summary>
        /// <returns>Result structure that IEnumerable with Ammattinimike entities</returns>
        public async Task<ApiResult<IEnumerable<Ammattinimike>>> GetAll()
        {
            // Passes a fixed 0 as the id, so the list of titles does not depend on the signed-in
            // member.
            return await GetAll(0);

        }
    }
}
