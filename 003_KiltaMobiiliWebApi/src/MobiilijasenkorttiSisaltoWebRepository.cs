using KiltaMobiili.BLL;

using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace KiltaMobiili.WebApi
{
    /// <summary>
    /// Repository for Mobiilijasenkortin sisältö entity
    /// </summary>
    public class MobiilijasenkorttiSisaltoWebRepository : WebRepositoryBase<MobiilijasenkorttiSisalto>
    {
        /// <summary>
        /// Repository for Mobiilijasenkortin sisältö entity
        /// </summary>
        /// <param name="webApiUrl">Web Api server url</param>
        /// <param name="authToken">Authentication token for request</param>
        public MobiilijasenkorttiSisaltoWebRepository(string webApiUrl, AuthenticationToken authToken) : base(webApiUrl, "MobiilijasenkorttiSisalto", authToken)
        {
        }

        public async Task<ApiResult<IEnumerable<MobiilijasenkorttiSisalto>>> GetByCategory(int kategoriaId)
        {
            // The token is always put in the query string, whatever its type.
            var result = await ReadDataAsync($"{controllerName}?kategoriaId={kategoriaId}&authToken={AuthToken}");
            if (result.StatusOk)
            {
                return DeserializeCollection(result.Result);
            }
            return new ApiResult<IEnumerable<MobiilijasenkorttiSisalto>> { StatusCode = result.StatusCode };
        }

        public async Task<ApiResult<IEnumerable<MobiilijasenkorttiSisalto>>> GetByParent(int parentId)
        {
            // No token is added here, unlike GetByCategory; only the parent id is sent.
            var result = await ReadDataAsync($"{controllerName}?parentId={parentId}");
            if (result.StatusOk)
            {
                return DeserializeCollection(result.Result);
            }
            return new ApiResult<IEnumerable<MobiilijasenkorttiSisalto>> { StatusCode = result.StatusCode };

        }
    }
}
