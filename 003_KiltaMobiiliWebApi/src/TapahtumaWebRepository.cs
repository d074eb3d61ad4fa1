using KiltaMobiili.BLL;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace KiltaMobiili.WebApi
{
    /// <summary>
    /// Muihin spesifeihin repositoryihin .cs-tiedostoihin päätyy metodeja kun pitää palauttaa jotain muuta kuin IEnumerable.
    /// </summary>
    /// <seealso cref="KiltaMobiili.WebApi.WebRepositoryBase{KiltaMobiili.BLL.Tapahtuma}" />
    public class TapahtumaWebRepository : WebRepositoryBase<Tapahtuma>
    {
        public TapahtumaWebRepository(string webApiUrl, AuthenticationToken authToken)
            : base(webApiUrl, nameof(Tapahtuma), authToken)
        { }

        /// <summary>
        /// Passes no extra path, so this maps to the controller's plain list endpoint.
        /// </summary>
        public async Task<ApiResult<IEnumerable<Tapahtuma>>> GetAll(int tahoId)
        {
            // Null selects the base overload; without it this method would call itself.
            return await GetAll(tahoId, null);
        }
    }
}
