/*
 * Fetches one member's membership payments via LoadEntities, with the member id fixed at
 * construction and the caller choosing whether to reload from the web API. The local query takes
 * no member id, so the cache covers the whole table, and each save empties it before writing the
 * new list.
 */
using KiltaMobiili.BLL;
using KiltaMobiili.DAL.Repositories;
using KiltaMobiili.WebApi;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace KiltaMobiili.AppComponents.Repositories
{
    class JasenmaksuUnifiedRepository : UnifiedRepositoryBase<Jasenmaksu>
    {
        private readonly JasenmaksuRepository _localRepo;
        private readonly JasenmaksuWebRepository _webRepo;
        private readonly int _jasenId;

        public JasenmaksuUnifiedRepository(string webApiUrl, AuthenticationToken authToken, int jasenId) : base(webApiUrl, authToken)
        {
            _webRepo = new JasenmaksuWebRepository(webApiUrl, authToken);
            _localRepo = new JasenmaksuRepository();
            _jasenId = jasenId;
        }

        public Task<ApiResult<IEnumerable<Jasenmaksu>>> HaeKayttajanJasenmaksut(bool reloadFromWebApi)
        {
            return LoadEntities(HaeKayttajanJasenmaksutWebista, () => _localRepo.HaeJasenmaksut(), Tallenna, reloadFromWebApi);
        }

        private async Task<ApiResult<IEnumerable<Jasenmaksu>>> HaeKayttajanJasenmaksutWebista()
        {
            return await _webRepo.GetAll(_jasenId);
        }

        private void Tallenna(IEnumerable<Jasenmaksu> jasenmaksut)
        {
            // Clearing first drops payments that are missing from the new list; an empty list
            // leaves the table empty.
            _localRepo.Clear();
            _localRepo.AddOrUpdateAll(jasenmaksut);
        }
    }
}
