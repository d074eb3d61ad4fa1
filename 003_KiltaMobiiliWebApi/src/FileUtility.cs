/*
 * Gives the app one static entry point for device file work: downloading and viewing, saving
 * locally, sharing, checking for files and opening the store. These operations go through a single
 * IFileAccess service that the Xamarin.Forms DependencyService resolves once and keeps in a static
 * field. ShareFile and ViewFile first write the file's bytes locally under its file name and then
 * pass that name to the service, so they always act on the copy just saved. Extension lookups are
 * pure string and dictionary work with no device calls.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Xamarin.Forms;


namespace KiltaMobiili.WebApi
{
	/// <summary>
	/// Utility for handling downloading, saving and showing for files and images
	/// </summary>
    public static class FileUtility
    {

        private static readonly Dictionary<string, string> mimetypeToExtension = new Dictionary<string, string>()
        {
            {"image/png", ".png" },
            {"image/jpeg", ".jpg" },
            {"application/pdf", ".pdf" }
        };

        /// <summary>
        /// Resolved once during static initialization and shared by every call below.
        /// </summary>
        private static readonly IFileAccess fileService = DependencyService.Get<IFileAccess>();



        public static string ConvertMimeTypeToFileExtension(string mimetype)
        {
            // Only the three mapped types resolve; any other MIME type throws
            // KeyNotFoundException, and null throws ArgumentNullException.
            return mimetypeToExtension[mimetype];
        }

        public static void SaveDataToLocalFile(ResourceFile file)
        {
            fileService.SaveLocalFile(file.Filename, file.Data);
        }

        public static void SaveDataToPublicFile(ResourceFile file)
        {
        }

        public static async Task DownloadAndView(string url, string localFolder, string filename)
        {
            await fileService.DownloadAndView(url, localFolder, filename);
        }

		public static void CancelDownload()
		{
			try
			{
				fileService.CancelDownload();
			}
			//If there is no download in progress, an exception is thrown. Catching it silently.
			catch (System.Exception)
			{
			}
		}

        public static bool LocalFileAlreadyExists(string filename)
        {
            return fileService.IsLocalFile(filename);
        }

        public static bool PublicFileAlreadyExists(string filename)
        {
            return false;
        }

        public static bool ShareFile(ResourceFile file)
        {
            fileService.SaveLocalFile(file.Filename, file.Data);
            // Null goes where ViewFile passes the file's MIME type.
            return fileService.ShareFile(file.Filename, null);
        }

        public static bool ViewFile(ResourceFile file)
        {
            fileService.SaveLocalFile(file.Filename, file.Data);
            return fileService.ViewFile(file.Filename, file.MimeType);
        }

        public static void LaunchStore(string parameter = null)
        {
            fileService.LaunchStore(parameter);
        }

        public static string GetFileExtension(string filename)
        {
            // Example: "report.v2.pdf" returns "pdf", taken after the last dot and without it;
            // "README" returns null; a name ending in a dot returns an empty string.
            var seperatorIndex = filename.LastIndexOf(".");

            if (seperatorIndex < 0)
            {
                return null;
            }
            else
            {
                return filename.Substring(seperatorIndex + 1);
            }
        }
    }
}
