/*
 * Reads AnsiomerkkiTieto records from the Ansiomerkki controller through the shared base
 * repository, for one taho id.
 */
using KiltaMobiili.BLL;

using System.Collections.Generic;
using System.Threading.Tasks;

namespace KiltaMobiili.WebApi
{
    public class AnsiomerkkiWebRepository : WebRepositoryBase<AnsiomerkkiTieto>
    {
        public AnsiomerkkiWebRepository(string webApiUrl, AuthenticationToken authToken) : base(webApiUrl, "Ansiomerkki", authToken)
        {
        }

        public async Task<ApiResult<IEnumerable<AnsiomerkkiTieto>>> HaeAnsiomerkit(int tahoId)
        {
            // The caller's taho id goes straight into the base GetAll, where sibling repositories
            // pass a fixed 0.
            return await GetAll(tahoId);
        }
    }
}
