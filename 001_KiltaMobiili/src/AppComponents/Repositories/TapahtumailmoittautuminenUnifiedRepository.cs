/*
 * Reads and writes event registrations. HaeHenkilonIlmoittautumiset loads one event's
 * registrations through LoadEntities, and Tallenna passes a single registration through SaveEntity
 * to both the web repository and the local one.
 */
using KiltaMobiili.BLL;
using KiltaMobiili.DAL.Repositories;
using KiltaMobiili.WebApi;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace KiltaMobiili.AppComponents.Repositories
{
    public class TapahtumailmoittautuminenUnifiedRepository : UnifiedRepositoryBase<Tapahtumailmoittautuminen>
    {
        private readonly TapahtumaIlmoittautuminenRepository _localRepo;
        private readonly TapahtumailmoittautuminenWebRepository _webRepo;

        public TapahtumailmoittautuminenUnifiedRepository(string webApiUrl, AuthenticationToken authToken) : base(webApiUrl, authToken)
        {
            _localRepo = new TapahtumaIlmoittautuminenRepository();
            _webRepo = new TapahtumailmoittautuminenWebRepository(webApiUrl, authToken);
        }

        /// <summary>
        /// The save step only upserts, so registrations of other events and those absent from the
        /// new list stay cached, and the unfiltered local GetAll returns them all.
        /// </summary>
        public async Task<ApiResult<IEnumerable<Tapahtumailmoittautuminen>>> HaeHenkilonIlmoittautumiset(int tahoId, int tapahtumaId, bool reloadFromWeb)
        {
            return await LoadEntities(
                webLoadAction: async () => await _webRepo.GetAllByEventId(tahoId, tapahtumaId),
                localLoadAction: () => _localRepo.GetAll(),
                saveToLocalCacheAction: x => TallennaKaikki(x), reloadFromWeb);
        }

        public async Task<bool> Tallenna(Tapahtumailmoittautuminen ilmoittautuminen)
        {
            // Both lambdas ignore their argument and use the captured ilmoittautuminen, which is
            // the same object passed as entity; the method returns SaveEntity's bool.
            return await SaveEntity(
                  entity: ilmoittautuminen,
                  webSaveAction: async (x) => await _webRepo.Save(ilmoittautuminen),
                  localSaveAction: y => _localRepo.AddOrUpdate(ilmoittautuminen));
        }

        private void TallennaKaikki(IEnumerable<Tapahtumailmoittautuminen> ilmoittautumiset)
        {
            _localRepo.AddOrUpdateAll(ilmoittautumiset);
        }
    }
}
