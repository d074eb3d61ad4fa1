/*
 * Repository for Jasenmaksuvapautus entities on the JasenmaksuPalautus controller, relying wholly
 * on the operations it inherits.
 */
using KiltaMobiili.BLL;

namespace KiltaMobiili.WebApi
{
    public class JasenmaksuvapautusWebRepository : WebRepositoryBase<Jasenmaksuvapautus>
    {
        public JasenmaksuvapautusWebRepository(string webApiUrl, AuthenticationToken authToken) : base(webApiUrl, "JasenmaksuPalautus", authToken)
        {
        }
    }
}
