using KiltaMobiili.BLL;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace KiltaMobiili.WebApi
{
    /// <summary>
    /// Muihin spesifeihin repositoryihin .cs-tiedostoihin päätyy metodeja kun pitää palauttaa jotain muuta kuin IEnumerable.
    /// </summary>
    /// <seealso cref="KiltaMobiili.WebApi.WebRepositoryBase{KiltaMobiili.BLL.Tapahtumailmoittautuminen}" />
    public class TapahtumailmoittautuminenWebRepository : WebRepositoryBase<Tapahtumailmoittautuminen>
    {
        public TapahtumailmoittautuminenWebRepository(string webApiUrl, AuthenticationToken authToken)
            : base(webApiUrl, nameof(Tapahtumailmoittautuminen), authToken)
        { }

        public async Task<ApiResult<IEnumerable<Tapahtumailmoittautuminen>>> GetAllByEventId(int tahoId, int tapahtumaId)
        {
            // The event id goes out as an extra query parameter next to tahoId.
            return await GetAll(tahoId, null, $"tapahtumaId={tapahtumaId}");
        }
    }
}
