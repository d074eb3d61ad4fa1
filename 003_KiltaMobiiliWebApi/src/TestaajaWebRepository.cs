using KiltaMobiili.BLL;
using System.Threading.Tasks;

namespace KiltaMobiili.WebApi
{
    /// <summary>
    /// Muihin spesifeihin repositoryihin .cs-tiedostoihin päätyy metodeja kun pitää palauttaa jotain muuta kuin IEnumerable.
    /// </summary>
    /// <seealso cref="KiltaMobiili.WebApi.WebRepositoryBase{bool}" />
    public class TestaajaWebRepository : WebRepositoryBase<bool>
    {
        public TestaajaWebRepository(string webApiUrl, AuthenticationToken authToken)
            : base(webApiUrl, "Testaaja", authToken)
        { }

        /// <summary>
        /// Returns a single bool from the "Testaaja" controller for the given taho.
        /// </summary>
        public async Task<ApiResult<bool>> Get(int tahoId)
        {
            return await Get(string.Empty, $"tahoId={tahoId}");
        }
    }
}
