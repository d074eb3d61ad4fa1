/*
 * Loads Jasenetukategoria lists through the base LoadEntities and picks the web query by the
 * KielitukiKaytossaJaseneduissa setting: when it is set, the selected language is sent, otherwise
 * the member id. Each load variant has its own local read and save step. Saving writes the
 * categories and their flattened Palveluntarjoajat into TahoJasenpalvelukuvausRepository, after
 * first removing a matching subset of those descriptions. It then deletes local categories that no
 * stored description refers to. HaeAlueellisetJasenetukategoriat bypasses all of this and returns
 * the web result directly.
 */
using KiltaMobiili.Asetukset;
using KiltaMobiili.BLL;
using KiltaMobiili.DAL.Repositories;
using KiltaMobiili.Language;
using KiltaMobiili.WebApi;
using KT.Utils.Mobile;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace KiltaMobiili.AppComponents.Repositories
{
    public class JasenetukategoriaUnifiedRepository : UnifiedRepositoryBase<Jasenetukategoria>
    {
        private readonly JasenetukategoriaWebRepository _webRepo;
        private readonly JasenetukategoriaRepository _localRepo;
        private readonly int _jasenId;
        /// <summary>
        /// Captured once per instance, so a language change after construction does not reach this
        /// repository's queries.
        /// </summary>
        private readonly string lang = LanguageManager.SelectedLanguage.Value;
        /// <summary>
        /// Settings are read once here, and the language branch in each Hae method uses this
        /// snapshot.
        /// </summary>
        private readonly AsetuksetBase _asetukset = AsetuksetBase.HaeAsetukset();

        /// <summary>
        /// Wraps the raw token string for the web repository; with this constructor and the next
        /// one, _jasenId stays 0.
        /// </summary>
        public JasenetukategoriaUnifiedRepository(string webApiUrl, string authToken) : base(webApiUrl, authToken)
        {
            _webRepo = new JasenetukategoriaWebRepository(webApiUrl, new AuthenticationToken(authToken));
            _localRepo = new JasenetukategoriaRepository();
        }

        public JasenetukategoriaUnifiedRepository(string webApiUrl, AuthenticationToken authToken) : base(webApiUrl, authToken)
        {
            _webRepo = new JasenetukategoriaWebRepository(webApiUrl, authToken);
            _localRepo = new JasenetukategoriaRepository();
        }

        public JasenetukategoriaUnifiedRepository(string webApiUrl, AuthenticationToken authToken, int jasenId) : base(webApiUrl, authToken)
        {
            _webRepo = new JasenetukategoriaWebRepository(webApiUrl, authToken);
            _localRepo = new JasenetukategoriaRepository();
            _jasenId = jasenId;
        }

        public async Task<ApiResult<IEnumerable<Jasenetukategoria>>> HaeJasenetukategoriatZalberiaille(string accessToken)
        {
            return await LoadEntities(
                async () => await _webRepo.GetAll(accessToken),
                () => _localRepo.GetAll(),
                TallennaKategoriat,
                true);
        }

        /// <summary>
        /// Both GetAll overloads get true, true and yhdistysIdt; only the last argument differs,
        /// being lang or _jasenId.
        /// </summary>
        public async Task<ApiResult<IEnumerable<Jasenetukategoria>>> HaeJasenetukategoriat(IEnumerable<int> yhdistysIdt)
        {
            if (_asetukset.KielitukiKaytossaJaseneduissa)
            {
                return await LoadEntities(
                    async () => await _webRepo.GetAll(true, true, yhdistysIdt, lang),
                    () => _localRepo.GetAll(),
                    TallennaKategoriat,
                    true);
            }

            return await LoadEntities(
                async () => await _webRepo.GetAll(true, true, yhdistysIdt, _jasenId),
                () => _localRepo.GetAll(),
                TallennaKategoriat,
                true);
        }

        public async Task<ApiResult<IEnumerable<Jasenetukategoria>>> HaeLiitonJasenetukategoriat()
        {
            if (_asetukset.KielitukiKaytossaJaseneduissa)
            {
                return await LoadEntities(
                    async () => await _webRepo.GetAll(true, false, (IEnumerable<int>)null, lang),
                    () => _localRepo.HaeLiitonKategoriat(),
                    TallennaLiitonKategoriat,
                    true);
            }

            return await LoadEntities(
                async () => await _webRepo.GetAll(true, false, (IEnumerable<int>)null, _jasenId),
                () => _localRepo.HaeLiitonKategoriat(),
                TallennaLiitonKategoriat,
                true);
        }

        public async Task<ApiResult<IEnumerable<Jasenetukategoria>>> HaeAlueellisetJasenetukategoriat(int alue)
        {
            // Goes straight to the web repository, so nothing is read from or saved to local
            // storage.
            return await _webRepo.GetAllWithAlue(alue, _jasenId);
        }

        public async Task<ApiResult<IEnumerable<Jasenetukategoria>>> HaeYhdistystenJasenetukategoriat(IEnumerable<int> yhdistysIdt)
        {
            if (_asetukset.KielitukiKaytossaJaseneduissa)
            {
                return await LoadEntities(
                   async () => await _webRepo.GetAll(false, true, yhdistysIdt, lang),
                   () => _localRepo.HaeYhdistystenKategoriat(),
                   TallennaYhdistystenKategoriat,
                   true);
            }

            return await LoadEntities(
                async () => await _webRepo.GetAll(false, true, yhdistysIdt, _jasenId),
                () => _localRepo.HaeYhdistystenKategoriat(),
                TallennaYhdistystenKategoriat,
                true);
        }

        private void TallennaLiitonKategoriat(IEnumerable<Jasenetukategoria> kategoriat)
        {
            // Removes only the descriptions matched by PoistaLiitonPalvelukuvaukset and leaves the
            // others in place, so their categories survive the pruning in Tallenna.
            new TahoJasenpalvelukuvausRepository().PoistaLiitonPalvelukuvaukset();
            Tallenna(kategoriat);
        }

        private void TallennaKategoriat(IEnumerable<Jasenetukategoria> kategoriat)
        {
            // Clears all descriptions first, so after pruning only categories referenced by this
            // load's providers remain.
            new TahoJasenpalvelukuvausRepository().Clear();
            Tallenna(kategoriat);
        }

        private void TallennaYhdistystenKategoriat(IEnumerable<Jasenetukategoria> kategoriat)
        {
            new TahoJasenpalvelukuvausRepository().PoistaYhdistystenPalvelukuvaukset();
            Tallenna(kategoriat);
        }

        private void PoistaTyhjatKategoriat()
        {
            // Example: stored ToimialaId values 3, 7, 7 give the filter "Id NOT IN (3,7,7)", which
            // deletes every local category without a description.
            var ids = CollectionUtils.CollectionToCsv(new TahoJasenpalvelukuvausRepository().GetAll().Select(x => x.ToimialaId), ",");
            _localRepo.Delete("Id NOT IN (" + ids + ")");
        }

        private void Tallenna(IEnumerable<Jasenetukategoria> kategoriat)
        {
            // Order matters: descriptions must be stored before pruning, or the categories just
            // saved would be deleted as unreferenced. Categories are upserted rather than cleared,
            // so categories from other loads stay while they still have descriptions.
            _localRepo.AddOrUpdateAll(kategoriat);
            new TahoJasenpalvelukuvausRepository().AddOrUpdateAll(kategoriat.SelectMany(x => x.Palveluntarjoajat));
            PoistaTyhjatKategoriat();
        }
    }
}
