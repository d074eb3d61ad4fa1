using System.Collections.Generic;

namespace KiltaMobiili.WebApi
{
    /// <summary>
    /// WebApi:ssa käsiteltävät päivitysversiot klineteille
    /// </summary>
    public static class NetworkRequestHeaderConstants
    {
        /// <summary>
        /// Keys to use in the request headers
        /// </summary>
        public static string platform;
        /// <summary>
        /// Static and mutable, so whatever sets them last applies to every request.
        /// </summary>
        public static string version;
        public static string language;

        /// <summary>
        /// Builds a new dictionary on each call, so later changes to the static fields show up in
        /// the next headers. Unset fields go in as null values.
        /// </summary>
        public static Dictionary<string, string> GetHeaders()
        {
            return new Dictionary<string, string>()
            {
                { "platform", platform },
                { "version", version },
                { "language", language }
            };
        }
    }
}
