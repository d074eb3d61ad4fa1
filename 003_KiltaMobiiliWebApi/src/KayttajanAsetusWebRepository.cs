using KiltaMobiili.BLL;

using System.Net.Http;

namespace KiltaMobiili.WebApi
{
    /// <summary>
    /// Repository for Kayttajan asetukset(Viestiin sallittu)-entity
    /// </summary>
    public class KayttajanAsetusWebRepository : WebRepositoryBase<KayttajanAsetus>
    {
        /// <summary>
        /// Repository for Kayttajan asetukset(Viestiin sallittu)-entity
        /// </summary>
        /// <param name="webApiUrl">Web Api server url</param>
        /// <param name="authToken">Authentication token for request</param>
        public KayttajanAsetusWebRepository(string webApiUrl, AuthenticationToken authToken) : base(webApiUrl, "KayttajanAsetus", authToken)
        {
        }
    }
}
