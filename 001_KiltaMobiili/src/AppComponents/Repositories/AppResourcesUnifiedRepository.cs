/*
 * Loads app resources through the base LoadEntities, pairing a web fetch with a local read and a
 * save step that rewrites the local store. Both repositories are built from the URL and token
 * passed to the base constructor.
 */
using KiltaMobiili.BLL;
using KiltaMobiili.DAL.Repositories;
using KiltaMobiili.WebApi;
using SQLiteRepository;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace KiltaMobiili.AppComponents.Repositories
{
    public class AppResourcesUnifiedRepository : UnifiedRepositoryBase<AppResource>
    {
        private readonly AppResourceRepository _localRepo;
        private readonly AppResourceWebRepository _webRepo;

        public AppResourcesUnifiedRepository(string webApiUrl, AuthenticationToken authToken) : base(webApiUrl, authToken)
        {
            _localRepo = new AppResourceRepository();
            _webRepo = new AppResourceWebRepository(webApiUrl, authToken);
        }

        public async Task<ApiResult<IEnumerable<AppResource>>> GetResources()
        {
            return await LoadEntities(
                async () => await _webRepo.GetAll(),
                () => _localRepo.GetAll(),
                Tallenna,
                true);
        }

        /// <summary>
        /// Clearing first leaves only the given resources stored, and an empty input leaves the
        /// store empty.
        /// </summary>
        private void Tallenna(IEnumerable<AppResource> resources)
        {
            _localRepo.Clear();
            _localRepo.AddOrUpdateAll(resources);
        }
    }
}
