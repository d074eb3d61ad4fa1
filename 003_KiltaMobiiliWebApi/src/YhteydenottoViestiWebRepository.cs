/*
 * Reads the messages of one yhteydenotto from the YhteydenottoViesti controller through the base
 * GetAll, passing the id as a string and 0 and null as the other arguments.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using KiltaMobiili.BLL;

namespace KiltaMobiili.WebApi
{
    public class YhteydenottoViestiWebRepository : WebRepositoryBase<YhteydenottoViesti> 
    {
        public YhteydenottoViestiWebRepository(string webApiUrl, AuthenticationToken authToken) : 
            base(webApiUrl, "YhteydenottoViesti", authToken)
        { }

        public async Task<ApiResult<IEnumerable<YhteydenottoViesti>>> GetAllViestit(int yhteydenottoId)
        {
            return await GetAll(0, yhteydenottoId.ToString(), null);
        }
    }
}
