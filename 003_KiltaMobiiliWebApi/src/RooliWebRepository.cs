using KiltaMobiili.BLL;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace KiltaMobiili.WebApi
{
    /// <summary>
    /// Muihin spesifeihin repositoryihin .cs-tiedostoihin päätyy metodeja kun pitää palauttaa jotain muuta kuin IEnumerable.
    /// </summary>
    /// <seealso cref="WebRepositoryBase{KiltaMobiili.BLL.Rooli}" />
    public class RooliWebRepository : WebRepositoryBase<Rooli>
    {
        public RooliWebRepository(string webApiUrl, AuthenticationToken authToken)
            : base(webApiUrl, nameof(Rooli), authToken)
        { }
        
        /// <summary>
        /// The member id goes into the slot used elsewhere for tahoId, with "GetAllByMemberId" as
        /// the action path.
        /// </summary>
        public async Task<ApiResult<IEnumerable<Rooli>>> GetAllByMemberId(int jasenId)
        {
            return await GetAll(jasenId, "GetAllByMemberId");
        }
    }
}
