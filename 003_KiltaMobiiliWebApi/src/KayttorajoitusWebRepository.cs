using KiltaMobiili.BLL;



namespace KiltaMobiili.WebApi
{
    /// <summary>
    /// Repository for Palvelurajoitteet-entity
    /// </summary>
    public class KayttorajoitusWebRepository : WebRepositoryBase<Kayttorajoitus>
    {
        /// <summary>
        /// Repository for Palvelurajoitteet-entity
        /// </summary>
        /// <param name="webApiUrl">Web Api server url</param>
        /// <param name="controllerName">Controller name</param>
        /// <param name="authToken">Authentication token for request</param>
        public KayttorajoitusWebRepository(string webApiUrl, string controllerName, AuthenticationToken authToken) : base(webApiUrl, controllerName, authToken)
        {
        }

    }
}
