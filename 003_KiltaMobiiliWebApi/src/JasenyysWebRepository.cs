using KiltaMobiili.BLL;

using System.Net.Http;

namespace KiltaMobiili.WebApi
{
    /// <summary>
    /// Repository for Jasenyys-entity
    /// </summary>
    /// 

    public class JasenyysWebRepository : WebRepositoryBase<Jasenyys>
    {
        /// <summary>
        /// Repository for Jasenyys-entity
        /// </summary>
        /// <param name="webApiUrl">Web Api server url</param>
        /// <param name="authToken">Authentication token for request</param>
        public JasenyysWebRepository(string webApiUrl, AuthenticationToken authToken) : base(webApiUrl, "Jasenyys", authToken)
        {


        }


    }
}
