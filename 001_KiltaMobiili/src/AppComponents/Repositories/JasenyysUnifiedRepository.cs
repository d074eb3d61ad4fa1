/*
 * Fetches one member's memberships via LoadEntities and, when caching them, also stores each
 * membership's association in the Taho table. The member id is fixed at construction, and the
 * reload choice is made per call.
 */
using KiltaMobiili.BLL;
using KiltaMobiili.DAL.Repositories;
using KiltaMobiili.WebApi;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace KiltaMobiili.AppComponents.Repositories
{
    public class JasenyysUnifiedRepository : UnifiedRepositoryBase<Jasenyys>
    {
        private readonly JasenyysWebRepository _webRepository;
        private readonly JasenyysRepository _localRepository;
        private readonly int _jasenId;

        /// <summary>
        /// The base class receives the token's Data, while the web repository receives the whole
        /// token.
        /// </summary>
        public JasenyysUnifiedRepository(string webApiUrl, AuthenticationToken authToken, int jasenId) : base(webApiUrl, authToken.Data)
        {
            _webRepository = new JasenyysWebRepository(webApiUrl, authToken);
            _localRepository = new JasenyysRepository();
            _jasenId = jasenId;
        }

        public Task<ApiResult<IEnumerable<Jasenyys>>> HaeKayttajanJasenyydet(bool reloadFromWebApi)
        {
            return LoadEntities(HaeKayttajanJasenyydetWebista, () => _localRepository.GetAll(), Tallenna, reloadFromWebApi);
        }

        private async Task<ApiResult<IEnumerable<Jasenyys>>> HaeKayttajanJasenyydetWebista()
        {
            return await _webRepository.GetAll(_jasenId);
        }

        private void Tallenna(IEnumerable<Jasenyys> jasenyydet)
        {
            _localRepository.Clear();
            _localRepository.AddOrUpdateAll(jasenyydet);
            var tahoRepo = new TahoRepository();
            // This is a deferred query, so it runs once for Any and again for AddOrUpdateAll. Taho
            // rows are only upserted, never cleared, so associations from earlier saves stay.
            var jasenyhdistykset = jasenyydet.Where(y => y.Jasenyhdistys != null).Select(x => x.Jasenyhdistys);
            if (jasenyhdistykset.Any())
            {
                tahoRepo.AddOrUpdateAll(jasenyhdistykset);
            }
        }
    }
}
