using KiltaMobiili.BLL;
using System;
using System.Threading.Tasks;

namespace KiltaMobiili.WebApi
{
    /// <summary>
    /// Repository for Kayttajapalaute entity
    /// </summary>
    public class KayttajapalauteWebRepository : WebRepositoryBase<Kayttajapalaute>
    {
        /// <summary>
        /// Repository for Kayttajapalaute entity
        /// </summary>
        /// <param name="webApiUrl">Web Api server url</param>
        /// <param name="authToken">Authentication token for request</param>
        public KayttajapalauteWebRepository(string webApiUrl, AuthenticationToken authToken) : base(webApiUrl, "Kayttajapalaute", authToken)
        {
        }


        public async Task<bool> LahetaPalaute(Kayttajapalaute palaute)
        {
            var result = await this.Save(palaute);
            // A null result counts as failure, so only a non-null result with an OK status returns
            // true.
            return result != null && result.StatusOk;
        }
    }
}
