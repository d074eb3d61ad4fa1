/*
 * Reaches the Taho controller to update a device's push token and to log off. It can be built with
 * or without an authentication token. Both calls return only the success flag of the request.
 */
using System.Threading.Tasks;
using KiltaMobiili.BLL;

namespace KiltaMobiili.WebApi
{
    /// <summary>
    /// Muihin spesifeihin repositoryihin .cs-tiedostoihin päätyy metodeja kun pitää palauttaa jotain muuta kuin IEnumerable.
    /// </summary>
    /// <seealso cref="WebRepositoryBase{KiltaMobiili.BLL.Taho}" />
    public class TahoWebRepository : WebRepositoryBase<Taho>
    {
        public TahoWebRepository(string webApiUrl) 
            : base(webApiUrl, nameof(Taho))
        { }

        public TahoWebRepository(string webApiUrl, AuthenticationToken authToken)
            : base(webApiUrl, nameof(Taho), authToken)
        { }

        public async Task<bool> UpdatePushToken(string devicetoken, int tahoId, PlatformCode targetPlatform)
        {
            // The platform enum is sent as its integer value, so a platform whose enum value is 2
            // gives targetPlatform=2.
            var apiResult = await Save(devicetoken, $"UpdatePushToken", $"targetPlatform={(int)targetPlatform}");

            return apiResult.StatusOk;
        }

        public async Task<bool> Logoff(int tahoId)
        {
            // The Logoff URL is built here, with tahoId and the base class's token parameter in
            // the query string.
            var requestResult = await ReadDataAsync(
                    $"{controllerName}/Logoff?tahoId={tahoId}&{GetAuthTokenParameter()}",
                    null,
                    null);

            return requestResult.StatusOk;
        }
    }
}
