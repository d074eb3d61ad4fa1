using KiltaMobiili.BLL;

using System.Collections.Generic;
using System.Threading.Tasks;

namespace KiltaMobiili.WebApi
{
    /// <summary>
    /// Repository for Alue-entity
    /// </summary>

    public class AlueWebRepository : WebRepositoryBase<Alue>
    {
        /// <summary>
        /// Repository for Alue-entity
        /// </summary>
        /// <param name="webApiUrl">Web Api server url</param>
        /// <param name="authToken">Authentication token for request</param>
        public AlueWebRepository(string webApiUrl, AuthenticationToken authToken) : base(webApiUrl, "Alue", authToken)
        {


        }




        /// <summary>
        /// Request Areas
        /// </summary>
        /// <returns>Result structure that IEnumerable with Alue entities</returns>
        public async Task<ApiResult<IEnumerable<Alue>>> HaeAlueet()
        {
            // Passes 0 as the id argument of the base GetAll, so the area list does not depend on
            // a member or other id.
            return await GetAll(0);

        }
    }
}
