using KiltaMobiili.BLL;
using System;
using System.Diagnostics;
using System.Threading.Tasks;

namespace KiltaMobiili.WebApi
{
    /// <summary>
    /// Muihin spesifeihin repositoryihin .cs-tiedostoihin päätyy metodeja kun pitää palauttaa jotain muuta kuin IEnumerable.
    /// </summary>
    /// <seealso cref="WebRepositoryBase{KiltaMobiili.BLL.Mobiiliviesti}" />
    public class MobiiliviestiWebRepository : WebRepositoryBase<Mobiiliviesti>
    {
        /// <summary>
        /// Passes the token on to the base repository, which calls the controller named after the
        /// Mobiiliviesti type.
        /// </summary>
        public MobiiliviestiWebRepository(string webApiUrl, AuthenticationToken authToken)
            : base(webApiUrl, nameof(Mobiiliviesti), authToken)
        { }

        /// <summary>
        /// Hakee kaikki tämän tahon mobiiliviestit.
        /// </summary>
        /// <param name="tahoId"></param>
        /// <returns></returns>
        public async Task<ApiResult<System.Collections.Generic.IEnumerable<Mobiiliviesti>>> GetAll(int tahoId)
        {
            // Passes no last id, so the query parameter goes out with an empty value.
            Debug.WriteLine("GetAll, viimeisin viesti asetettu nollaksi");
            return await GetAll(tahoId, null);
        }

        /// <summary>
        /// Hakee kaikki päivämäärän perusteella.
        /// </summary>
        /// <param name="tahoId">The taho identifier.</param>
        /// <returns></returns>
        public async Task<ApiResult<System.Collections.Generic.IEnumerable<Mobiiliviesti>>> GetAllByDate(int tahoId)
        {
            Debug.WriteLine("GetAllByDate, viimeisin date asetettu nollaksi");
            return await GetAllByDate(tahoId, null);
        }

        /// <summary>
        /// Voidaan hakea tuoreet viestit antamalla viimeisimmän/ viimeisimmän päivämäärän id.
        /// Palvelin palauttaa vain ne viestit, jotka on saatu tämän viestin luomisen jälkeen.
        /// Jos kenttä on null, palauttaa kaikki viestit.
        /// </summary>
        /// <param name="tahoId"></param>
        /// <param name="viimeisinViestiId"></param>
        /// <returns></returns>
        public async Task<ApiResult<System.Collections.Generic.IEnumerable<Mobiiliviesti>>> GetAll(int tahoId, int? viimeisinViestiId)
        {
            // A null viimeisinViestiId interpolates to an empty string, so the request ends in
            // "viimeisinViestiId=" rather than leaving the parameter out.
            return await GetAll(tahoId, null, $"viimeisinViestiId={viimeisinViestiId}");
        }

        /// <summary>
        /// Nykyinen 2021-09-16 GetAll-versio viestien hakemiseen vaatii last-id:tä, mutta se on mielenkiintoista, että aina haetaan kaikki viestit.
        /// </summary>
        /// <param name="tahoId">The taho identifier.</param>
        /// <param name="lastMessagesRequestTime">Time of the last message request.</param>
        /// <returns></returns>
        public async Task<ApiResult<System.Collections.Generic.IEnumerable<Mobiiliviesti>>> GetAllByDate(int tahoId, DateTime? lastMessagesRequestTime)
        {
            // palvelin parssaa datetimen tai muun muodon InvariantCulturen mukaisista stringeistä (päivämäärä kuukausinumero-vuosi)
            // lisätään ISO 8601-muodon mukainen sekunteihin asti määritelty T-kirjaimen jälkeinen esitys:
            // https://stackoverflow.com/questions/3464043/how-can-i-pass-a-datetime-object-via-url-using-query-string

            if (lastMessagesRequestTime.HasValue)
            {
                // Invariant culture with a fixed pattern keeps the date independent of device
                // locale; 5 March 2021 14:07:09 becomes "2021-03-05T14:07:09". Seconds are the
                // finest unit sent.
                string date = lastMessagesRequestTime?.ToString("yyyy-MM-ddTHH:mm:ss",
                                         System.Globalization.CultureInfo.InvariantCulture);

                return await GetAll(tahoId, null, "viimeksiHaettuPvm=" + date);
            }
            // Without a time the parameter is still sent, with an empty value.
            return await GetAll(tahoId, null, "viimeksiHaettuPvm=");
        }
    }
}
