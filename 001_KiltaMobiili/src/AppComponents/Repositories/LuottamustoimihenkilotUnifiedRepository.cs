/*
 * Loads task groups of trust positions for the taho id fixed at construction via LoadEntities,
 * always passing true as the reload argument. Caching writes two local tables: the groups
 * themselves and, flattened out of them, every group's positions in a separate repository.
 */
using KiltaMobiili.BLL;
using KiltaMobiili.DAL;
using KiltaMobiili.DAL.Repositories;
using KiltaMobiili.WebApi;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace KiltaMobiili.AppComponents.Repositories
{
    public class LuottamustoimihenkilotUnifiedRepository : UnifiedRepositoryBase<LuottamustoimiTehtavaryhma>
    {
        private readonly LuottamustoimihenkilotWebRepository _webRepo;
        private readonly LuottamustoimihenkilotRepository _localRepo;
        private readonly RyhmanluottamustoimiRepository _ryhmanLuottamustoimetLocalRepo;
        private readonly int _tahoId;



        public LuottamustoimihenkilotUnifiedRepository(string webApiUrl, AuthenticationToken authToken, int tahoId) : base(webApiUrl, authToken)
        {
            _webRepo = new LuottamustoimihenkilotWebRepository(webApiUrl, authToken);
            _localRepo = new LuottamustoimihenkilotRepository();
            _ryhmanLuottamustoimetLocalRepo = new RyhmanluottamustoimiRepository();
            _tahoId = tahoId;
        }

        public async Task<ApiResult<IEnumerable<LuottamustoimiTehtavaryhma>>> HaeLuottamustoimihenkilot()
        {

            return await LoadEntities(
                webLoadAction: async () => await _webRepo.GetAll(_tahoId),
                localLoadAction: () => _localRepo.GetAll(),
                saveToLocalCacheAction: x => Tallenna(x), true);
        }

        private void Tallenna(IEnumerable<LuottamustoimiTehtavaryhma> luottamustoimitehtavaryhmat)
        {
            // Both tables are emptied before any writes, so neither keeps rows from an earlier
            // save. The group positions table is cleared even when the new list is empty.
            _ryhmanLuottamustoimetLocalRepo.Clear();

            _localRepo.Clear();
            if (luottamustoimitehtavaryhmat.Any())
            {
                // SelectMany flattens the nested lists; for example, groups holding 2 and 3
                // positions become 5 rows in the group positions table.
                _ryhmanLuottamustoimetLocalRepo.AddOrUpdateAll(luottamustoimitehtavaryhmat.SelectMany(x => x.Luottamustoimet));
            }
            _localRepo.AddOrUpdateAll(luottamustoimitehtavaryhmat);
        }
    }
}
