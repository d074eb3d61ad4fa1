/*
 * Gets Yhteydenotto lists from the Yhteydenotto controller through the base GetAll. There is one
 * method for each fixed category string, jasenasia or edunvalvonta, and each passes 0 and null as
 * the other arguments.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using KiltaMobiili.BLL;

namespace KiltaMobiili.WebApi
{
    public class YhteydenottoWebRepository : WebRepositoryBase<Yhteydenotto>
    {
        public YhteydenottoWebRepository(string webApiUrl, AuthenticationToken authToken) : 
            base(webApiUrl, "Yhteydenotto", authToken)
        { }

        public async Task<ApiResult<IEnumerable<Yhteydenotto>>> GetAllJasenasiat()
        {
            return await GetAll(0, "jasenasia", null);
        }

        public async Task<ApiResult<IEnumerable<Yhteydenotto>>> GetAllEdunvalvonnat()
        {
            return await GetAll(0, "edunvalvonta", null);
        }
    }
}
