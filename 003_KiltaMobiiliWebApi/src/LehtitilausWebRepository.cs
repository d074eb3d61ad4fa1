using KiltaMobiili.BLL;

using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace KiltaMobiili.WebApi
{
    /// <summary>
    /// Repository for Lehtitilaus-entity
    /// </summary>
    public class LehtitilausWebRepository : WebRepositoryBase<Lehtitilaus>
    {
        /// <summary>
        /// Repository for Lehtitilaus-entity
        /// </summary>
        /// <param name="webApiUrl">Web Api server url</param>
        /// <param name="authToken">Authentication token for request</param>
        public LehtitilausWebRepository(string webApiUrl, AuthenticationToken authToken) : base(webApiUrl, "lehtitilaus", authToken)
        {
        }

        /// <summary>
        /// Retrieves all digital magazine subscriptions
        /// </summary>
        /// <returns></returns>
        public async Task<ApiResult<IEnumerable<Lehtitilaus>>> GetAll()
        {
            // Passes a fixed 0 as the id, so every caller gets the same request.
            return await GetAll(0);
        }

        public async Task<bool> Delete(int lehtitilausId)
        {
            // Null is passed as the second argument, so only the subscription id selects what is
            // deleted.
            return await Delete(lehtitilausId, null);
        }
    }
}
