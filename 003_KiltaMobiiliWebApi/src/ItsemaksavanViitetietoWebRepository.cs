/*
 * Asks the ItsemaksavanViitetieto controller to compute a membership fee and a reference number
 * from salary data and a date range.
 */
using KiltaMobiili.BLL;

using System;
using System.Threading.Tasks;

namespace KiltaMobiili.WebApi
{
    public class ItsemaksavanViitetietoWebRepository : WebRepositoryBase<ItsemaksavanViitetieto>
    {
        public ItsemaksavanViitetietoWebRepository(string webApiUrl, AuthenticationToken authToken) : base(webApiUrl, "ItsemaksavanViitetieto", authToken)
        {
        }

        public async Task<ApiResult<ItsemaksavanViitetieto>> LaskeJasenmaksuJaViitenumero(int? tahoId, string palkkatieto, DateTime alkupvm, DateTime loppupvm)
        {
            // Both dates go as yyyy-MM-dd with no time part, and a null tahoId leaves an empty
            // tahoId= value.
            return await Get(null, $"palkkatieto={palkkatieto}&alkupvm={alkupvm:yyyy-MM-dd}&loppupvm={loppupvm:yyyy-MM-dd}&tahoId={tahoId}");
        }
    }
}
