/*
 * Downloads a material's file from the materiaali controller with a bearer-token HttpClient and
 * builds a file name from the material name and MIME type. While a download runs, GetFile keeps
 * its client in a field so CancelDownload can cancel it from another call. The field is cleared
 * when the download finishes or fails.
 */
using KiltaMobiili.BLL;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace KiltaMobiili.WebApi
{
    /// <summary>
    /// Muihin spesifeihin repositoryihin .cs-tiedostoihin päätyy metodeja kun pitää palauttaa jotain muuta kuin IEnumerable.
    /// </summary>
    /// <seealso cref="WebRepositoryBase{byte[]}" />
    public class TiedostoWebRepository : WebRepositoryBase<byte[]>
    {
        private HttpClient _client;

        /// <summary>
        /// Known MIME types map to fixed extensions. Any other type falls back to the text after
        /// its last slash.
        /// </summary>
        private readonly Dictionary<string, string> _mimetypeToExtension = new Dictionary<string, string>()
        {
            { "image/png", ".png" },
            { "image/jpeg", ".jpg" },
            { "application/pdf", ".pdf" }
        };

        public TiedostoWebRepository(string webApiUrl, AuthenticationToken authToken)
            : base(webApiUrl, "materiaali", authToken)
        { }

        public void CancelDownload()
        {
            _client?.CancelPendingRequests();
        }

        public string CreateFileName(Materiaali materiaali, string contentType)
        {
            if (_mimetypeToExtension.TryGetValue(contentType, out var extension))
            {
                // Spaces become underscores, so "Kevät kokous" with image/png gives
                // "Kevät_kokous.png".
                return materiaali.Nimi.Replace(" ", "_") + extension;
            }

            // For "image/gif" the slash is at index 5 and Substring(6) gives "gif", so "My file"
            // becomes "My_file.gif". With no slash, LastIndexOf gives -1 and the whole type is
            // used.
            var dot = contentType.LastIndexOf("/");
            return materiaali.Nimi.Replace(" ", "_") + "." + contentType.Substring(dot + 1);
        }

        public async Task<ResourceFile> GetFile(Materiaali materiaali, bool useExistingFileIfAvailable = false)
        {
            var file = new ResourceFile();
            // Request path is apiUrl, then the controller, then /{Id}/tiedosto.
            var request = apiUrl + controllerName + "/" + materiaali.Id + "/tiedosto";

            try
            {
                using (_client = new HttpClient())
                {
                    // Each download uses a new client that carries its own bearer header.
                    _client.DefaultRequestHeaders.Add("Authorization", "Bearer " + this.AuthToken.Data);
                    file.Data = await _client.GetByteArrayAsync(request);
                    // A new ResourceFile has no MimeType yet, so the material's own type is copied
                    // here.
                    if (file.MimeType == null) file.MimeType = materiaali.MimeType;
                    file.Filename = CreateFileName(materiaali, materiaali.MimeType);
                }
                // Cleared after disposal, so a later CancelDownload does nothing.
                _client = null;
            }
            catch (Exception)
            {
                // Any failure, including a cancelled request, leaves Data null. Callers detect
                // failure by checking Data.
                file.Data = null;
                _client = null;
            }

            return file;
        }
    }
}
