using KiltaMobiili.BLL;

using System.Collections.Generic;
using System.Threading.Tasks;

namespace KiltaMobiili.WebApi
{
    /// <summary>
    /// Repository for Huomio-entity
    /// </summary>

    public class HuomioWebRepository : WebRepositoryBase<Huomio>
    {
        /// <summary>
        /// Repository for Huomio-entity
        /// </summary>
        /// <param name="webApiUrl">Web Api server url</param>
        /// <param name="authToken">Authentication token for request</param>
        public HuomioWebRepository(string webApiUrl, AuthenticationToken authToken) : base(webApiUrl, "Huomio", authToken)
        {


        }

        /// <summary>
        /// Request Huomiot
        /// </summary>
        /// <returns>Result structure that IEnumerable with Huomio entities</returns>
        public async Task<ApiResult<IEnumerable<Huomio>>> GetAll()
        {
            // Passes a fixed 0 as the id, so the notices do not depend on the signed-in member.
            return await GetAll(0);

        }
    }
}
