/*
 * Reads one JasenmaksuHinnasto from the jasenmaksuHinnasto controller for a year chosen by offset.
 */
using KiltaMobiili.BLL;
using System.Threading.Tasks;

namespace KiltaMobiili.WebApi
{
    public class JasenmaksuHinnastoWebRepository : WebRepositoryBase<JasenmaksuHinnasto>
    {
        public JasenmaksuHinnastoWebRepository(string webApiUrl, AuthenticationToken authToken) : base(webApiUrl, "jasenmaksuHinnasto", authToken)
        {
        }

        /// <summary>
        /// Pyydetään jäsenmaksun hinta ydistykseltä
        /// <param name="vuosiOffset">vuonna</param>
        /// </summary>
        public async Task<ApiResult<JasenmaksuHinnasto>> HaeJasenmaksut(int vuosiOffset)
        {
            // The query key is spelled vuosiOffSet with a capital S; keep that spelling when
            // changing the call.
            return await Get(null, $"vuosiOffSet={vuosiOffset}");
        }
    }
}
