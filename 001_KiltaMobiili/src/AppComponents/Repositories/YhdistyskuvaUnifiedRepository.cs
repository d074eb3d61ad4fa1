/*
 * Loads Yhdistyskuva entries for the tahoid given to the constructor, pairing a web repository
 * with a local one through LoadEntities in the base class. Only the web call is limited by that
 * id; the local read returns everything stored, and each successful web result replaces the whole
 * local store.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using KiltaMobiili.BLL;
using KiltaMobiili.DAL.Repositories;
using KiltaMobiili.WebApi;

namespace KiltaMobiili.AppComponents.Repositories
{
    public class YhdistyskuvaUnifiedRepository : UnifiedRepositoryBase<Yhdistyskuva>
    {
        private readonly YhdistyskuvaWebRepository _webRepository;
        private readonly YhdistyskuvaRepository _localRepository;
        private readonly int _tahoid;

        public YhdistyskuvaUnifiedRepository(string webApiUrl, AuthenticationToken authToken, int tahoid) : base(webApiUrl, authToken)
        {
            _webRepository = new YhdistyskuvaWebRepository(webApiUrl, authToken);
            _localRepository = new YhdistyskuvaRepository();
            _tahoid = tahoid;
        }

        /// <summary>
        /// With false, local rows are read first and the web is called only when none exist and a
        /// connection is available. Without a successful web result, the local rows come back with
        /// status ServerError.
        /// </summary>
        public Task<ApiResult<IEnumerable<Yhdistyskuva>>> HaeKayttajanJasenyyksienKuvat(bool reloadFromWebApi)
        {
            return LoadEntities(
                () => HaeKayttajanJasenyyksienKuvatWebista(),
                () => _localRepository.GetAll(),
                Tallenna,
                reloadFromWebApi);
        }

        private async Task<ApiResult<IEnumerable<Yhdistyskuva>>> HaeKayttajanJasenyyksienKuvatWebista()
        {
            return await _webRepository.GetAll(_tahoid);
        }

        /// <summary>
        /// Clearing first removes pictures the web no longer returns; an empty successful result
        /// leaves the store empty.
        /// </summary>
        private void Tallenna(IEnumerable<Yhdistyskuva> kuvat)
        {
            _localRepository.Clear();
            _localRepository.AddOrUpdateAll(kuvat);
        }
    }
}
