/*
 * Fetches Yhteystieto entries for a member, always passing true for reloadFromWebApi. The local
 * store is therefore read only as a fallback, when there is no connection or the web call fails,
 * and that fallback returns every stored row whatever jasenId or types were asked for. Each
 * successful web result replaces the whole local store.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using KiltaMobiili.BLL;
using KiltaMobiili.DAL.Repositories;
using KiltaMobiili.WebApi;

namespace KiltaMobiili.AppComponents.Repositories
{
    public class YhteystietoUnifiedRepository : UnifiedRepositoryBase<Yhteystieto>
    {
        private readonly YhteystietoRepository _localRepo;
        private readonly YhteystietoWebRepository _webRepo;

        public YhteystietoUnifiedRepository(string webApiUrl, AuthenticationToken authToken) : base(webApiUrl, authToken)
        {
            _localRepo = new YhteystietoRepository();
            _webRepo = new YhteystietoWebRepository(webApiUrl, authToken);
        }

        public async Task<ApiResult<IEnumerable<Yhteystieto>>> HaeYhteystiedot(int jasenId)
        {
            return await LoadEntities(
                async () => await _webRepo.GetAll(jasenId, null, null),
                () => _localRepo.GetAll(),
                Tallenna,
                true);
        }

        /// <summary>
        /// For orgTyypit [1, 3], the loop builds
        /// "organisaatiotyyppi=1&amp;organisaatiotyyppi=3&amp;" and TrimEnd drops the final
        /// '&amp;'. An empty list gives an empty string, and a null list throws in the foreach.
        /// </summary>
        public async Task<ApiResult<IEnumerable<Yhteystieto>>> HaeYhteystiedot(int jasenId, List<int> orgTyypit)
        {
            var parametrit = string.Empty;
            foreach (var id in orgTyypit)
            {
                parametrit += $"organisaatiotyyppi={id}&";
            }

            parametrit = parametrit.TrimEnd('&');
            return await LoadEntities(
                async () => await _webRepo.GetAll(jasenId, null, parametrit),
                () => _localRepo.GetAll(),
                Tallenna,
                true);
        }

        /// <summary>
        /// Clears before adding, so only the latest web result stays stored.
        /// </summary>
        private void Tallenna(IEnumerable<Yhteystieto> yhteystiedot)
        {
            _localRepo.Clear();
            _localRepo.AddOrUpdateAll(yhteystiedot);
        }

    }
}
