/*
 * Loads the link list via LoadEntities with no filter, always passing true as the reload argument,
 * and mirrors the newest list into the local link table.
 */
using KiltaMobiili.BLL;
using KiltaMobiili.DAL.Repositories;
using KiltaMobiili.WebApi;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace KiltaMobiili.AppComponents.Repositories
{
    public class LinkkiUnifiedRepository : UnifiedRepositoryBase<Linkki>
    {
        private readonly LinkkiRepository _localRepo;
        private readonly LinkkiWebRepository _webRepo;

        public LinkkiUnifiedRepository(string webApiUrl, AuthenticationToken authToken) : base(webApiUrl, authToken)
        {
            _localRepo = new LinkkiRepository();
            _webRepo = new LinkkiWebRepository(webApiUrl, authToken);
        }

        public async Task<ApiResult<IEnumerable<Linkki>>> HaeLinkit()
        {
            return await LoadEntities(
                webLoadAction: async () => await _webRepo.GetAll(),
                localLoadAction: () => _localRepo.GetAll(),
                saveToLocalCacheAction: x => Tallenna(x), true);
        }

        private void Tallenna(IEnumerable<Linkki> yhteystiedot)
        {
            // Emptying the table before the upsert drops links absent from the new list; an empty
            // list leaves the table empty.
            _localRepo.Clear();
            _localRepo.AddOrUpdateAll(yhteystiedot);
        }
    }
}
