using KiltaMobiili.BLL;
using System.Net.Http;

namespace KiltaMobiili.WebApi
{
    /// <summary>
    /// Repository for Luottamustoimi-entity
    /// </summary>
    public class LuottamustoimiWebRepository : WebRepositoryBase<Luottamustoimi>
    {
        /// <summary>
        /// Repository for Luottamustoimi-entity
        /// </summary>
        /// <param name="webApiUrl">Web Api server url</param>
        /// <param name="authToken">Authentication token for request</param>
        public LuottamustoimiWebRepository(string webApiUrl, AuthenticationToken authToken) : base(webApiUrl, "Luottamustoimi", authToken)
        {

        }
    }
}
