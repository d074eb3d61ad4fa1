/*
 * Loads user settings for the taho id fixed at construction via LoadEntities, always passing true
 * as the reload argument. Each saved list replaces the whole local settings table.
 */
using KiltaMobiili.BLL;
using KiltaMobiili.DAL.Repositories;
using KiltaMobiili.WebApi;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace KiltaMobiili.AppComponents.Repositories
{
    public class KayttajanAsetusUnifiedRepository : UnifiedRepositoryBase<KayttajanAsetus>
    {
        private readonly KayttajanAsetusRepository _localRepo;
        private readonly KayttajanAsetusWebRepository _webRepo;
        private readonly int _tahoId;


        public KayttajanAsetusUnifiedRepository(string webApiUrl, AuthenticationToken authToken, int tahoId) : base(webApiUrl, authToken)
        {
            _localRepo = new KayttajanAsetusRepository();
            _webRepo = new KayttajanAsetusWebRepository(webApiUrl, authToken);
            _tahoId = tahoId;
        }

        public async Task<ApiResult<IEnumerable<KayttajanAsetus>>> HaeKayttajanAsetukset()
        {
            return await LoadEntities(
                webLoadAction: async () => await _webRepo.GetAll(_tahoId),
                localLoadAction: () => _localRepo.GetAll(),
                saveToLocalCacheAction: x => Tallenna(x), true);
        }

        private void Tallenna(IEnumerable<KayttajanAsetus> kayttajanAsetukset)
        {
            // The local query is an unfiltered GetAll, so clearing before the upsert keeps only
            // the newest list; without it, settings missing from the new list would stay cached.
            _localRepo.Clear();
            _localRepo.AddOrUpdateAll(kayttajanAsetukset);
        }
    }
}
