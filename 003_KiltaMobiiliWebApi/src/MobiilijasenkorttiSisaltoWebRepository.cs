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
            // The token goes as the base sends it: a bearer token in the Authorization header.
            var result = await ReadDataAsync($"{controllerName}?kategoriaId={kategoriaId}");
            if (result.StatusOk)
            {
                return DeserializeCollection(result.Result);
            }
            return new ApiResult<IEnumerable<MobiilijasenkorttiSisalto>> { StatusCode = result.StatusCode };
        }

        public async Task<ApiResult<IEnumerable<MobiilijasenkorttiSisalto>>> GetByParent(int parentId)
        {
            // Only the parent id is in the query; the token goes as in GetByCategory.
            var result = await ReadDataAsync($"{controllerName}?parentId={parentId}");
            if (result.StatusOk)
            {
                return DeserializeCollection(result.Result);
            }
            return new ApiResult<IEnumerable<MobiilijasenkorttiSisalto>> { StatusCode = result.StatusCode };

        }
    }
}
