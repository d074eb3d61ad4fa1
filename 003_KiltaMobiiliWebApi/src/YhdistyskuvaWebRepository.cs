/*
 * Fetches the Yhdistyskuva records of one taho from the web API, building the request path itself
 * and passing it to the base class's ReadDataAsync.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using KiltaMobiili.BLL;

namespace KiltaMobiili.WebApi
{
    public class YhdistyskuvaWebRepository : WebRepositoryBase<Yhdistyskuva>
    {
        public YhdistyskuvaWebRepository(string webApiUrl, AuthenticationToken authToken) :
            base(webApiUrl, "Yhdistyskuva", authToken)
        { }

        public async Task<ApiResult<IEnumerable<Yhdistyskuva>>> GetAll(int tahoid)
        {
            // The taho id and AuthToken both go into the URL query string.
            var jsonResult = await ReadDataAsync($"{controllerName}/?tahoid={tahoid}&authToken={AuthToken}", null, null);
            // On success the JSON body becomes the collection. On failure only StatusCode is set,
            // so callers must check the status before using the result.
            if (jsonResult.StatusOk)
                return DeserializeCollection(jsonResult.Result);

            return new ApiResult<IEnumerable<Yhdistyskuva>> { StatusCode = jsonResult.StatusCode };
        }
    }
}
