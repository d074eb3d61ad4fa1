/*
 * Reads Huomio entities through the base LoadEntities, handing it a web fetch, a local read, a
 * save callback and true as the last argument.
 */
using KiltaMobiili.BLL;
using KiltaMobiili.DAL.Repositories;
using KiltaMobiili.WebApi;
using SQLiteRepository;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace KiltaMobiili.AppComponents.Repositories
{
    public class HuomioUnifiedRepository : UnifiedRepositoryBase<Huomio>
    {
        private readonly HuomioRepository _localRepo;
        private readonly HuomioWebRepository _webRepo;

        public HuomioUnifiedRepository(string webApiUrl, AuthenticationToken authToken) : base(webApiUrl, authToken)
        {
            _localRepo = new HuomioRepository();
            _webRepo = new HuomioWebRepository(webApiUrl, authToken);
        }

        public async Task<ApiResult<IEnumerable<Huomio>>> HaeHuomiot()
        {
            return await LoadEntities(
                 async () => await _webRepo.GetAll(),
                 () => _localRepo.GetAll(),
                 Tallenna,
                 true);
        }

        /// <summary>
        /// Clear runs before AddOrUpdateAll, so entries missing from the new set do not survive in
        /// local storage.
        /// </summary>
        private void Tallenna(IEnumerable<Huomio> huomiot)
        {
            _localRepo.Clear();
            _localRepo.AddOrUpdateAll(huomiot);
        }
    }
}
