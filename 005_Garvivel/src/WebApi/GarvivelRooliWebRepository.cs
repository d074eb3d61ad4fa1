using System.Collections.Generic;
using System.Threading.Tasks;
using KiltaMobiili.BLL;
using KiltaMobiili.WebApi;

namespace Garvivel.WebApi
{
    /// <summary>
    /// Hakee roolit Kiltakortin tietokannasta. Vain jäsenorg. roolit.
    /// </summary>
    public class GarvivelRooliWebRepository : RooliWebRepository
	{
		public GarvivelRooliWebRepository(string webApiUrl, AuthenticationToken authToken) : base(webApiUrl, authToken)
		{
        }

		/// <summary>
		/// Hakee kaikki Jäsenorg. roolit Kiltakortin Mobiilikortti-tietokannasta.
		/// </summary>
		public async Task<ApiResult<IEnumerable<Rooli>>> GetAll()
        {
            var result = await ReadDataAsync(controllerName ?? "");

            if (result.StatusOk)
            {
                return DeserializeCollection(result.Result);
            }
            return new ApiResult<IEnumerable<Rooli>> { StatusCode = result.StatusCode };
        }
    }
}
