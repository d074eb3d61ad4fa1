using KiltaMobiili.BLL;

using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace KiltaMobiili.WebApi
{
    /// <summary>
    /// Repository for Linkki entity
    /// </summary>
    public class LinkkiWebRepository : WebRepositoryBase<Linkki>
    {
        /// <summary>
        /// Repository for Linkki entity
        /// </summary>
        /// <param name="webApiUrl">Web Api server url</param>
        /// <param name="authToken">Authentication token for request</param>
        public LinkkiWebRepository(string webApiUrl, AuthenticationToken authToken) : base(webApiUrl, "Linkki", authToken)
        {
        }

        /// <summary>
        /// Request all Linkki entities
        /// </summary>
        /// <returns>Linkki entities</returns>
        public async Task<ApiResult<IEnumerable<Linkki>>> GetAll()
        {
            // Passes a fixed 0 as the id, so the links do not depend on the signed-in member.
            return await GetAll(0);
        }
    }
}
