using KiltaMobiili.BLL;

using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace KiltaMobiili.WebApi
{
    /// <summary>
    /// Repository for Materiaalilaji Entity
    /// </summary>
    public class MateriaalitWebRepository : WebRepositoryBase<Materiaalilaji>
    {
        /// <summary>
        /// Repository for Materiaalilaji Entity
        /// </summary>
        /// <param name="webApiUrl">Web Api server url</param>
        /// <param name="authToken">Authentication token for request</param>
        public MateriaalitWebRepository(string webApiUrl, AuthenticationToken authToken) : base(webApiUrl, "materiaalilaji", authToken)
        {
        }

        public async Task<ApiResult<IEnumerable<Materiaalilaji>>> GetAll()
        {
            // Passes a fixed 0 as the id, so the material types are the same for every caller.
            return await GetAll(0);
        }
    }
}
