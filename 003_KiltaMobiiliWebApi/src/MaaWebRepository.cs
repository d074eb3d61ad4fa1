using KiltaMobiili.BLL;

using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace KiltaMobiili.WebApi
{
    /// <summary>
    /// Repository for Maa-entity
    /// </summary>
    public class MaaWebRepository : WebRepositoryBase<Maa>
    {
        /// <summary>
        /// Repository for Maa-entity
        /// </summary>
        /// <param name="webApiUrl">Web Api server url</param>
        /// <param name="authToken">Authentication token for request</param>
        public MaaWebRepository(string webApiUrl, AuthenticationToken authToken) : base(webApiUrl, "Maa", authToken)
        {
        }

        public async Task<ApiResult<Maa>> HaeMaanNimi(int maaId)
        {
            // Sends an empty string, not null, as the first argument; the country id goes in the
            // query string.
            return await Get(string.Empty, $"maaId={maaId}");
        }

        public async Task<ApiResult<IEnumerable<Maa>>> HaeMaat()
        {
            // Passes a fixed 0 as the id, so the country list is the same for every caller.
            return await GetAll(0);
        }
    }
}
