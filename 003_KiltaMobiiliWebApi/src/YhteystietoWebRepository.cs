/*
 * Fetches a member's Yhteystieto records, filtered by organisation types, by turning the type ids
 * into a query string for the base GetAll.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using KiltaMobiili.BLL;

namespace KiltaMobiili.WebApi
{
    public class YhteystietoWebRepository : WebRepositoryBase<Yhteystieto>
    {
        public YhteystietoWebRepository(string webApiUrl, AuthenticationToken authToken) :
            base(webApiUrl, "Yhteystieto", authToken)
        { }

        public async Task<ApiResult<IEnumerable<Yhteystieto>>> HaeYhteystiedot(int jasenId, List<int> orgTyypit)
        {
            string param = string.Empty;

            foreach (var orgTyyppi_id in orgTyypit)
            {
                param += $"organisaatiotyyppi={orgTyyppi_id.ToString()}&";
            }

            // For ids 3 and 5 the loop builds organisaatiotyyppi=3&organisaatiotyyppi=5&, and the
            // trim drops the final '&'. An empty list gives an empty string, and a null list
            // throws.
            param = param.TrimEnd('&');

            return await GetAll(jasenId, null, param);
        }
    }
}
