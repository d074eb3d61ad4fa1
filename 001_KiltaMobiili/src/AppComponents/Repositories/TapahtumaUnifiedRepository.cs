/*
 * Loads events for a taho id given per call via LoadEntities, with the caller choosing whether to
 * reload. Each save replaces the whole local event table.
 */
using KiltaMobiili.BLL;
using KiltaMobiili.DAL.Repositories;
using KiltaMobiili.WebApi;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace KiltaMobiili.AppComponents.Repositories
{
    public class TapahtumaUnifiedRepository : UnifiedRepositoryBase<Tapahtuma>
    {
        private readonly TapahtumaRepository _localRepository;
        private readonly TapahtumaWebRepository _webRepository;

        public TapahtumaUnifiedRepository(string webApiUrl, AuthenticationToken authToken) : base(webApiUrl, authToken)
        {
            _localRepository = new TapahtumaRepository();
            _webRepository = new TapahtumaWebRepository(webApiUrl, authToken);
        }

        public Task<ApiResult<IEnumerable<Tapahtuma>>> HaeTapahtumat(bool reloadFromWeb, int tahoId)
        {
            // The local query is an unfiltered GetAll, so the cache holds the last saved events,
            // whatever taho they belonged to.
            return LoadEntities(async () => await _webRepository.GetAll(tahoId), () => _localRepository.GetAll(), Tallenna, reloadFromWeb);
        }

        private void Tallenna(IEnumerable<Tapahtuma> tapahtumat)
        {
            _localRepository.Clear();

            _localRepository.AddOrUpdateAll(tapahtumat);
        }
    }
}
