using KiltaMobiili.BLL;

using KT.Utils.Mobile;

using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace KiltaMobiili.WebApi
{
    /// <summary>
    /// Repository for Luottamustoimihenkilot-entity
    /// </summary>
    public class LuottamustoimihenkilotWebRepository : WebRepositoryBase<LuottamustoimiTehtavaryhma>
    {
        /// <summary>
        /// Repository for Luottamustoimihenkilot-entity
        /// </summary>
        /// <param name="webApiUrl">Web Api server url</param>
        /// <param name="authToken">Authentication token for request</param>
        public LuottamustoimihenkilotWebRepository(string webApiUrl, AuthenticationToken authToken) : base(webApiUrl, "TyopaikanLuottamustoimihenkilot", authToken)
        {

        }

        public async Task<ApiResult<IEnumerable<LuottamustoimiTehtavaryhma>>> GetAll(int jasenId)
        {
            // Sends "Ryhmat" as the extra path part with the member id, so the groups are read per
            // member.
            return await GetAll(jasenId, "Ryhmat");
        }
    }
}
