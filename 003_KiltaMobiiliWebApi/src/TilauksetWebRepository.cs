/*
 * Lists, subscribes to and deletes subscription codes through the tilauskoodi controller.
 * Subscribing and deleting pick their request form from the token type. Device-id tokens add the
 * member id (and, for subscribing, the token) to the request. Other tokens send only the code or
 * the id.
 */
using KiltaMobiili.BLL;
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;

namespace KiltaMobiili.WebApi
{
    /// <summary>
    /// Muihin spesifeihin repositoryihin .cs-tiedostoihin päätyy metodeja kun pitää palauttaa jotain muuta kuin IEnumerable.
    /// </summary>
    /// <seealso cref="WebRepositoryBase{KiltaMobiili.BLL.Tilauskoodi}" />
    public class TilauksetWebRepository : WebRepositoryBase<Tilauskoodi>
    {
        public TilauksetWebRepository(string webApiUrl, AuthenticationToken authToken)
            : base(webApiUrl, "tilauskoodi", authToken)
        { }

        public async Task<ApiResult<IEnumerable<Tilauskoodi>>> GetAll(int? tahoId = null)
        {
            // A missing tahoId is sent as 0.
            return await GetAll(tahoId.GetValueOrDefault(0), null, null);
        }

        public async Task<ApiResult<Tilauskoodi>> Tilaa(string koodi, int? tahoId = null)
        {
            var dataToSend = new Dictionary<string, string>();

            if (AuthToken.Type == TokenType.Deviceid)
            {
                // The code is URL-encoded so that spaces or slashes stay inside one path segment.
                // The token goes into the query as its string form.
                return await PostDataAsyncWithApiResult(
                $"{controllerName}/{WebUtility.UrlEncode(koodi)}" +
                $"?jasenId={tahoId}" +
                $"&authToken={AuthToken}", dataToSend);
            }
            else
            {
                return await PostDataAsyncWithApiResult(
                $"{controllerName}/{WebUtility.UrlEncode(koodi)}", null);
            }
        }

        public async Task<bool> Poista(int id, int? tahoId=null)
        {
            if (AuthToken.Type == TokenType.Deviceid)
            {
                // The base Delete receives tahoId as well, but only for device-id tokens.
                return await Delete(id, tahoId);
            }
            else
            {
                return await Delete(id);
            }
        }
    }
}
