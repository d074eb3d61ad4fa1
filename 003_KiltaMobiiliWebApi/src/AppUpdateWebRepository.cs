using KiltaMobiili.BLL;

using System.Threading.Tasks;

namespace KiltaMobiili.WebApi
{
    /// <summary>
    /// Repository for MobisleAppVersionStatus entity
    /// </summary>
    public class AppUpdateWebRepository : WebRepositoryBase<ApiResultOfMobileAppVersionStatusxX2II3o5>
    {
        /// <summary>
        /// Repository for MobisleAppVersionStatus entity
        /// </summary>
        /// <param name="webApiUrl">Web Api server url</param>
        public AppUpdateWebRepository(string webApiUrl) : base(webApiUrl, "VersionStatus")
        {
        }

        /// <summary>
        /// Request MobileAppVersionStatus entity
        /// </summary>
        /// <param name="platform">Platform</param>
        /// <param name="version">App version</param>
        /// <returns>Retrieved MobileAppVersionStatus entity into Result -property</returns>
        public async Task<ApiResult<ApiResultOfMobileAppVersionStatusxX2II3o5>> GetVersionInfo(string platform, string version)
        {
            
            // VersionStatus - logiikka Core-projektissa vaatii version numeron muodossa 4.6.0.0
            // Muutoin inkrementti ei käy esim. 4.1.9.9 -> 4.2.0.0
            version = version + ".0";

            // Platform and version are joined into the query unencoded, so they must not contain
            // characters such as '&' or '='.
            var result = await ReadDataAsync(controllerName + "/?platform=" + platform + "&version=" + version);
            if (result.StatusOk)
            {
                // The version status endpoint is read as XML, not JSON, so it goes through
                // DeserializeXMLData.
                return DeserializeXMLData<ApiResultOfMobileAppVersionStatusxX2II3o5>(result.Result);
            }

            // On failure only the status code is carried back and Result stays unset, so callers
            // must check the status first.
            return new ApiResult<ApiResultOfMobileAppVersionStatusxX2II3o5> { StatusCode = result.StatusCode };

        }

    }
}
