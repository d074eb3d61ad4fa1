/*
 * Posts a serialized ItsemaksavanViitetieto to three payment-content endpoints of the
 * ItsemaksavanViitetieto controller and returns a string dictionary from the server. All three
 * methods build the address the same way. For a Kilta-type token, the taho id and the token text
 * go in the query string. For other tokens only the path is sent, and tahoId is not used.
 */
using KiltaMobiili.BLL;

using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace KiltaMobiili.WebApi
{
    public class ItsemaksavanMaksutiedotWebRepository : WebRepositoryBase<Dictionary<string, string>>
    {
        public ItsemaksavanMaksutiedotWebRepository(string webApiUrl, AuthenticationToken authToken) : base(webApiUrl, "ItsemaksavanViitetieto", authToken)
        {
        }

        public async Task<ApiResult<Dictionary<string, string>>> HaeMaksutiedot(ItsemaksavanViitetieto vt, int tahoId)
        {

            if (AuthToken.Type == TokenType.Kilta)
            {
                // AuthToken.ToString() returns the token's Data, so the raw token text is placed
                // in the URL.
                return await PostDataAsyncWithApiResult($"ItsemaksavanViitetieto/PaymentContent?tahoId={tahoId}&authToken={AuthToken.ToString()}", SerializeEntity(vt));
            }

            return await PostDataAsyncWithApiResult($"ItsemaksavanViitetieto/PaymentContent", SerializeEntity(vt));
        }

        public async Task<ApiResult<Dictionary<string, string>>> HaeMaksutiedotProPaytrail(ItsemaksavanViitetieto vt, int tahoId)
        {

            if (AuthToken.Type == TokenType.Kilta)
            {
                return await PostDataAsyncWithApiResult($"ItsemaksavanViitetieto/PaymentContentPaytrail?tahoId={tahoId}&authToken={AuthToken.ToString()}", SerializeEntity(vt));
            }


            // Non-Kilta tokens send neither the id nor the token in the query, so tahoId has no
            // effect here.
            return await PostDataAsyncWithApiResult($"ItsemaksavanViitetieto/PaymentContentPaytrail", SerializeEntity(vt));
        }

        public async Task<ApiResult<Dictionary<string, string>>> HaeMaksutiedotPaytrailUusi(ItsemaksavanViitetieto vt, int tahoId)
        {

            if (AuthToken.Type == TokenType.Kilta)
            {
                return await PostDataAsyncWithApiResult($"ItsemaksavanViitetieto/PaymentContentUusiPaytrail?tahoId={tahoId}&authToken={AuthToken.ToString()}", SerializeEntity(vt));
            }

            return await PostDataAsyncWithApiResult($"ItsemaksavanViitetieto/PaymentContentUusiPaytrail", SerializeEntity(vt));
        }
    }
}
