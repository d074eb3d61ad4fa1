/*
 * Loads the roles in the member's associations for a member id fixed at construction, using
 * GetAllByMemberId on the web side and the caller's reload choice. Saving replaces the local role
 * table and upserts each role's person into the Taho table.
 */
using KiltaMobiili.BLL;
using KiltaMobiili.DAL.Repositories;
using KiltaMobiili.WebApi;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace KiltaMobiili.AppComponents.Repositories
{
    public class RooliUnifiedRepository : UnifiedRepositoryBase<Rooli>
    {
        private readonly RooliWebRepository _webRepository;
        private readonly RooliRepository _localRepository;
        private readonly int _jasenId;

        public RooliUnifiedRepository(string webApiUrl, AuthenticationToken authToken, int jasenId) : base(webApiUrl, authToken)
        {
            _webRepository = new RooliWebRepository(webApiUrl, authToken);
            _localRepository = new RooliRepository();
            _jasenId = jasenId;
        }

        public Task<ApiResult<IEnumerable<Rooli>>> HaeKayttajanYhdistystenRoolit(bool reloadFromWebApi)
        {
            return LoadEntities(HaeKayttajanYhdistystenRoolitWebista, () => _localRepository.GetAll(), Tallenna, reloadFromWebApi);
        }

        private async Task<ApiResult<IEnumerable<Rooli>>> HaeKayttajanYhdistystenRoolitWebista()
        {
            return await _webRepository.GetAllByMemberId(_jasenId);
        }

        private void Tallenna(IEnumerable<Rooli> roolit)
        {
            _localRepository.Clear();
            _localRepository.AddOrUpdateAll(roolit);
            var henkilotRepo = new TahoRepository();
            // Roles without a Henkilo are filtered out, and AddOrUpdateAll is called even if none
            // remain. Taho rows are never cleared here, so persons from earlier saves stay.
            henkilotRepo.AddOrUpdateAll(roolit.Where(x => x.Henkilo != null).Select(x => x.Henkilo));
        }
    }
}
