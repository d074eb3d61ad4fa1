/*
 * Loads the member benefits of one service description through LoadEntities of
 * UnifiedRepositoryBase, pairing a web call with a local query and a cache-sync step. The language
 * code and the settings object are read once, when the instance is built, so later changes to
 * either are not seen by that instance.
 */
using KiltaMobiili.Asetukset;
using KiltaMobiili.BLL;
using KiltaMobiili.DAL;
using KiltaMobiili.DAL.Repositories;
using KiltaMobiili.Language;
using KiltaMobiili.WebApi;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace KiltaMobiili.AppComponents.Repositories
{
    public class JasenetuUnifiedRepository : UnifiedRepositoryBase<Jasenetu>
    {
        private readonly JasenetuRepository _localRepo;
        private readonly JasenetuWebRepository _webRepo;
        private readonly string lang = LanguageManager.SelectedLanguage.Value;
        private readonly AsetuksetBase _asetukset = AsetuksetBase.HaeAsetukset();
        public JasenetuUnifiedRepository(string webApiUrl, AuthenticationToken authToken) : base(webApiUrl, authToken)
        {
            _localRepo = new JasenetuRepository();
            _webRepo = new JasenetuWebRepository(webApiUrl, authToken);
        }

        public async Task<ApiResult<IEnumerable<Jasenetu>>> HaeJasenedut(int palvelukuvausId)
        {
            // The two branches differ only in whether the language code is sent to the web call;
            // both pass true as the last LoadEntities argument.
            if (_asetukset.KielitukiKaytossaJaseneduissa)
            {
                return await LoadEntities(
                    webLoadAction: async () => await _webRepo.GetAll(palvelukuvausId, lang),
                    localLoadAction: () => _localRepo.HaePalveluntarjoajanEdut(palvelukuvausId),
                    saveToLocalCacheAction: x => Tallenna(x, palvelukuvausId), true);
            }
            else
            {
                return await LoadEntities(
                    webLoadAction: async () => await _webRepo.GetAll(palvelukuvausId),
                    localLoadAction: () => _localRepo.HaePalveluntarjoajanEdut(palvelukuvausId),
                    saveToLocalCacheAction: x => Tallenna(x, palvelukuvausId), true);
            }
        }

        private void Tallenna(IEnumerable<Jasenetu> kategoriat, int palvelukuvausId)
        {
            // Only local items of this palvelukuvausId that are missing from the new list are
            // deleted, so cached benefits of other service descriptions stay. For example, local
            // ids 1, 2, 3 and new ids 2, 4 delete 1 and 3, then upsert 2 and 4.
            var poistettavatKategoriat = _localRepo.HaePalveluntarjoajanEdut(palvelukuvausId).Where(x => !kategoriat.Select(s => s.Id).Contains(x.Id));
            _localRepo.DeleteAll(poistettavatKategoriat);
            _localRepo.AddOrUpdateAll(kategoriat);
        }
    }
}
