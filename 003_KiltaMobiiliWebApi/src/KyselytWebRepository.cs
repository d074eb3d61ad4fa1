using KiltaMobiili.BLL;

using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace KiltaMobiili.WebApi
{
    /// <summary>
    /// Repository for Kyselyt-entity
    /// </summary>
    public class KyselytWebRepository : WebRepositoryBase<Kysely>
    {
        /// <summary>
        /// Repository for Kyselyt-entity
        /// </summary>
        /// <param name="webApiUrl">Web Api server url</param>
        /// <param name="authToken">Authentication token for request</param>
        public KyselytWebRepository(string webApiUrl, AuthenticationToken authToken) : base(webApiUrl, "Kysely", authToken)
        {
        }

        /// <summary>
        /// HaeKyselyt
        /// </summary>
        /// <returns></returns>
        public async Task<ApiResult<IEnumerable<Kysely>>> GetAll(int? TahoId = null)
        {
            // A null TahoId is sent as 0. base: GetAll(int) would bind to this method itself.
            return await base.GetAll(TahoId ?? 0);
        }

        public async Task<bool> SetAnsweredAsync(int kyselyId, string kyselyHash, int? TahoId = null)
        {
            var parametersToSend = new Dictionary<string, string>();

            // With a Kilta token, TahoId is sent as jasenId in the query string together with the
            // raw token.
            if (AuthToken.Type == TokenType.Kilta)
            {
                var result = await PostDataAsync($"{controllerName}/{kyselyId}?jasenId={TahoId}&authToken={AuthToken.Data}", parametersToSend);
                return result.StatusOk;
            }

            // With other token types, only the survey id is in the path.
            var result2 = await PostDataAsync($"{controllerName}/{kyselyId}", parametersToSend);
            return result2.StatusOk;
        }
    }
}
