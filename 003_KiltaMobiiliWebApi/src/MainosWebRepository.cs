using KiltaMobiili.BLL;

using System.Net.Http;
using System.Threading.Tasks;

namespace KiltaMobiili.WebApi
{
    /// <summary>
    /// Repository for Mainos-entity
    /// </summary>
    public class MainosWebRepository : WebRepositoryBase<MobiilijasenkorttiMainos>
    {
        /// <summary>
        /// Repository for Mainos-entity
        /// </summary>
        /// <param name="webApiUrl">Web Api server url</param>
        /// <param name="authToken">Authentication token for request</param>
        public MainosWebRepository(string webApiUrl, AuthenticationToken authToken) : base(webApiUrl, "Mainos", authToken)
        {
        }

        public async Task<ApiResult<MobiilijasenkorttiMainos>> HaeMainosbanneri()
        {
            // Has no extra path part or query, so the banner depends only on the controller and
            // the token.
            return await Get(null, null);
        }
    }
}
