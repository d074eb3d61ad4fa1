using KiltaMobiili.BLL;

using System.Collections.Generic;
using System.Threading.Tasks;

namespace KiltaMobiili.WebApi
{
    /// <summary>
    /// Repository for AppResource entity
    /// </summary>
    public class AppResourceWebRepository : WebRepositoryBase<AppResource>
    {
        /// <summary>
        /// Repository for AppResource-entity
        /// </summary>
        /// <param name="webApiUrl">Web Api server url</param>
        /// <param name="authToken">Authentication token for request</param>
        public AppResourceWebRepository(string webApiUrl, AuthenticationToken authToken) : base(webApiUrl, "AppResource", authToken)
        {


        }

        /// <summary>
        /// Request all AppResource entities
        /// </summary>
        /// <returns></returns>
        public async Task<ApiResult<IEnumerable<AppResource>>> GetAll()
        {
            // Passes a fixed 0 as the id, so the resources requested are the same for every
            // caller.
            return await GetAll(0);

        }

    }
}
