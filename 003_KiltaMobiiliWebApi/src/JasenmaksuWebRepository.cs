/*
 * Repository for Jasenmaksu entities on the Jasenmaksutiedot controller, adding nothing to the
 * inherited operations.
 */
using KiltaMobiili.BLL;

namespace KiltaMobiili.WebApi
{
    public class JasenmaksuWebRepository : WebRepositoryBase<Jasenmaksu>
    {
        public JasenmaksuWebRepository(string webApiUrl, AuthenticationToken authToken) : base(webApiUrl, "Jasenmaksutiedot", authToken)
        {
        }
    }
}
