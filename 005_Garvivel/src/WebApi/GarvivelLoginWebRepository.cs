using System;
using System.Threading.Tasks;
using KiltaMobiili.BLL;
using KiltaMobiili.WebApi;

namespace Garvivel.WebApi
{
	public class GarvivelLoginWebRepository : LoginManager
	{
		public GarvivelLoginWebRepository(string webApiUrl) : base(webApiUrl)
		{
        }

		/// <summary>
		/// Tarkistaa löytyykö Kiltakortilla olevat käyttäjän tiedot ja
		/// tarkistaa onko syöte vertailutietojen mukainen.
		/// </summary>
		/// <param name="jasennumero">Kiltakortin pk_tunnus</param>
		/// <param name="syntymaaika">Kiltakortin sy_pvm</param>
		/// <param name="sukunimi">Kiltakortin sukunimi</param>
		/// <returns>Muodostunut mobiilikortti käyttäjän id-tunnuksen. Jos null -> kortilla olevat käyttäjän tiedot ei löytynyt tietojen lisäherkkyyden/suojauksen vuoksi</returns>
		public async Task<ApiResult<int?>> OnkoKayttajaRekisterissa(string jasennumero, DateTime syntymaaika, string sukunimi)
		{
			var result = await ReadDataAsync(
				$"{controllerName}/?jasennumero={System.Net.WebUtility.UrlEncode(jasennumero)}&syntymaaika={syntymaaika:yyyy-MM-dd}&sukunimi={System.Net.WebUtility.UrlEncode(sukunimi)}");

			if (result.StatusOk)
			{
				return DeserializeData<int?>(result.Result);
			}
			return new ApiResult<int?>{ StatusCode = result.StatusCode };
		}
	}
}
