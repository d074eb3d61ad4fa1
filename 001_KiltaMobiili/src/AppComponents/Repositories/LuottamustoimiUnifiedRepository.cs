/*
 * Loads positions of trust for a taho id given per call via LoadEntities, with the caller choosing
 * whether to reload from the web API.
 */
using KiltaMobiili.BLL;
using KiltaMobiili.DAL.Repositories;
using KiltaMobiili.WebApi;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace KiltaMobiili.AppComponents.Repositories
{
    public class LuottamustoimiUnifiedRepository : UnifiedRepositoryBase<Luottamustoimi>
    {
        private readonly LuottamustoimiWebRepository _webRepo;
        private readonly LuottamustoimiRepository _localRepo;

        public LuottamustoimiUnifiedRepository(string webApiUrl, AuthenticationToken authToken) : base(webApiUrl, authToken)
        {
            _webRepo = new LuottamustoimiWebRepository(webApiUrl, authToken);
            _localRepo = new LuottamustoimiRepository();
        }

        /// <summary>
        /// The local query ignores tahoId, and each save clears the table, so the cache holds only
        /// the positions last saved, whichever taho they came from.
        /// </summary>
        public Task<ApiResult<IEnumerable<Luottamustoimi>>> HaeLuottamustoimet(int tahoId, bool reloadFromWebApi)
        {
            return LoadEntities(
                webLoadAction: async () => await _webRepo.GetAll(tahoId),
                localLoadAction: () => _localRepo.GetAll(),
                saveToLocalCacheAction: x => Tallenna(x), reloadFromWebApi);
        }

        private void Tallenna(IEnumerable<Luottamustoimi> luottamustoimet)
        {
            _localRepo.Clear();
            _localRepo.AddOrUpdateAll(luottamustoimet);
        }
    }
}
