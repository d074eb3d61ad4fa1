using KiltaMobiili.BLL;

namespace KiltaMobiili.WebApi
{
    /// <summary>
    /// JäsenmaksuvapautuksenSyy-repo
    /// </summary>
    public class JasenmaksuvapautusSyyWebRepository : WebRepositoryBase<JasenmaksuvapautuksenSyy>
    {
        /// <summary>
        /// JäsenmaksuvapautuksenSyy-repo
        /// </summary>
        /// <param name="webApiUrl">Web-Apin URL</param>
        /// <param name="authToken">OAuth authentication token</param>
        public JasenmaksuvapautusSyyWebRepository(string webApiUrl, AuthenticationToken authToken) : base(webApiUrl, "JasenmaksuPalautus", authToken)
        {
        }
    }
}
