// Stand-in for WebUtils of the maker's KT.Utils.Mobile package, which no registry serves:
// completes an address that lacks its scheme.
namespace KT.Utils.Mobile
{
    public static class WebUtils
    {
        private const string Http = "http://";
        private const string Https = "https://";

        /// <summary>Returns the address with "http://" in front when it has no http or https scheme.</summary>
        public static string FormatUrl(string url)
        {
            return FormatUrl(url, false);
        }

        /// <summary>
        /// Returns the address unchanged when it starts with http:// or https:// (in any case);
        /// otherwise puts "https://" (useHttps) or "http://" in front. A null address throws.
        /// </summary>
        public static string FormatUrl(string url, bool useHttps)
        {
            var lower = url.ToLowerInvariant();
            if (lower.StartsWith(Http) || lower.StartsWith(Https))
            {
                return url;
            }
            return (useHttps ? Https : Http) + url;
        }
    }
}
