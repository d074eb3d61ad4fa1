using KiltaMobiili.BLL;


namespace KiltaMobiili.WebApi
{
    /// <summary>
    /// Repository for Jasenmaksu-entity
    /// </summary>

    public class MaksutWebRepository : WebRepositoryBase<Jasenmaksu>
    {
        /// <summary>
        /// Repository for Jasenmaksu-entity
        /// </summary>
        /// <param name="webApiUrl">Web Api server url</param>
        /// <param name="authToken">Authentication token for request</param>
        public MaksutWebRepository(string webApiUrl, AuthenticationToken authToken) : base(webApiUrl, "Jasenmaksu", authToken)
        {


        }




    }
}
