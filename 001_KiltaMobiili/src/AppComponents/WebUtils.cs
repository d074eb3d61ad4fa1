using System;

namespace KiltaMobiili.AppComponents
{
    /// <summary>
    /// Web related utility methods
    /// </summary>
    public class WebUtils
    {
        private const string Http = "http://";
        private const string Https = "https://";

        /// <summary>
        /// Appends URL with appropriate protocol
        /// </summary>
        public static string FormatUrl(string url, bool useHttps)
        {
            // Lowercased copy is used only for the check, so the original casing is returned. A
            // null url throws here.
            var urlAsLowerCase = url.ToLower();
            if (urlAsLowerCase.StartsWith(Http) || urlAsLowerCase.StartsWith(Https))
            {
                return url;
            }
            if (useHttps)
            {
                return Https + url;
            }
            return Http + url;
        }
    }
}
