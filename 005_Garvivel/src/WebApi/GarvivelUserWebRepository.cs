/*
 * Web API client for mobile card users on the "User" controller. It reads users by organization or
 * by a member's identifying details, and registers a new user with a JSON POST. The read methods
 * turn a non-OK read into an ApiResult that carries only its status code. Registration bypasses
 * the base read path and uses its own request code in Save2, which reports any exception as
 * ErrorResponse.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using KiltaMobiili.BLL;
using KiltaMobiili.WebApi;
using Garvivel.BLL;

namespace Garvivel.WebApi
{
    /// <summary>
    /// Hakee Kiltakortin Mobiilikortti-tietokannan käyttäjät
    /// </summary>
    public class GarvivelUserWebRepository : WebRepositoryBase<MobiilikorttiKayttaja>
    {
        /// <summary>
        /// Fixes the controller name to "User" for every call made by this repository.
        /// </summary>
        public GarvivelUserWebRepository(string webApiUrl, AuthenticationToken authToken) : base(webApiUrl, "User", authToken)
        {
        }

		/// <summary>
		/// Palauttaa täydet tiedot kaikista organisaation käyttäjistä
		/// </summary>
		/// <param name="organisaatioId">KiltakortinOrganisaatio id</param>
		/// <param name="vainLisakorttilaiset">True -> haetaan vain lisäkorttilaiset</param>
		public async Task<ApiResult<IEnumerable<MobiilikorttiKayttaja>>> GetByOrganization(int organisaatioId, bool vainLisakorttilaiset)
		{
			// The boolean is written into the query as True or False, and the auth token travels
			// as a query parameter.
			var result = await ReadDataAsync(
				$"{controllerName}/?organisaatioId={organisaatioId}&vainLisakorttilaiset={vainLisakorttilaiset}&authToken={AuthToken}");

			if (result.StatusOk)
			{
				return DeserializeCollection(result.Result);
			}
			return new ApiResult<IEnumerable<MobiilikorttiKayttaja>> { StatusCode = result.StatusCode };
		}

        /// <summary>
        /// Hakee kortin omistavan Mobiilikortti-tietokannan käyttäjän tiedot. Ovat vain käyttäjien omat tiedot,
        /// jos kytkös käyttäjän (userId &lt;-> asiakasId) välillä.
        /// </summary>
		/// <param name="jasennumero">Kiltakortin pk_tunnus</param>
		/// <param name="syntymaaika">Kiltakortin sy_pvm</param>
		/// <param name="sukunimi">Kiltakortin sukunimi</param>
		public async Task<ApiResult<MobiilikorttiKayttaja>> Get(string jasennumero, DateTime syntymaaika, string sukunimi)
        {
			// Member number and surname are URL-encoded. The date is formatted as yyyy-MM-dd, so
			// only the date part is sent.
			var _url = $"{controllerName}/?jasennumero={WebUtility.UrlEncode(jasennumero)}&syntymaaika={syntymaaika:yyyy-MM-dd}&sukunimi={WebUtility.UrlEncode(sukunimi)}";
            var result = await ReadDataAsync(_url);

            if (result.StatusOk)
            {
                return DeserializeData(result.Result);
            }
            return new ApiResult<MobiilikorttiKayttaja> { StatusCode = result.StatusCode };
        }

		/// <summary>
		/// Muodostaa Mobiilikortti-käyttäjän
		/// </summary>
		public async Task<ApiResult<MobiilikorttiKayttaja>> RekisteroiKayttaja(MobiilikorttiKayttaja kayttaja)
		{
			// The URL is apiUrl followed directly by controllerName, with no separator added here.
			var url = apiUrl + controllerName;
			var data = SerializeEntity(kayttaja);
			
			return await Save2<MobiilikorttiKayttaja>(url, data);
		}

		/// <summary>
		/// Writes data as the request body and deserializes the whole response text into TResult.
		/// The result starts as Error and becomes ErrorResponse on any exception. That includes
		/// non-success HTTP statuses, because HttpWebRequest throws a WebException for them.
		/// </summary>
		protected async Task<ApiResult<TResult>> Save2<TResult>(string url, string data)
        {
            Encoding.UTF8.GetBytes(data);

            var request = WebRequest.CreateHttp(url);

            request.ContentType = "application/json";
            request.Method = "POST";

            var apiResult = new ApiResult<TResult> { StatusCode = ApiResultStatusCode.Error };

            try
            {
                // The Begin/End request-stream pair is wrapped as a Task. Disposing the writer
                // closes the stream, so the body is complete before the response is requested.
                using (var writer = new StreamWriter(await Task<Stream>.Factory.FromAsync(request.BeginGetRequestStream, request.EndGetRequestStream, null)))
                {
                    writer.Write(data);
                }

                var response = await Task<WebResponse>.Factory.FromAsync(request.BeginGetResponse, request.EndGetResponse, null);

                using (var reader = new StreamReader(response.GetResponseStream()))
                {
                    // Replaces the preset error result, so the final status comes from the
                    // deserialized response.
                    apiResult = DeserializeData<TResult>(await reader.ReadToEndAsync());
                }
            }
            catch (Exception)
            {
                apiResult.StatusCode = ApiResultStatusCode.ErrorResponse;
            }
            return apiResult;
        }
    }
}
