/*
 * Declares the file operations the app needs: saving byte data as a local or public file, checking
 * whether a named file exists in either place, downloading then viewing, cancelling a download,
 * sharing, viewing and launching a store.
 */
using System.Net.Http;
using System.Threading.Tasks;
using KT.Utils.Mobile;

namespace KiltaMobiili.WebApi
{
    public interface IFileAccess
    {
        void SaveLocalFile(string filename, byte[] data);
        void SavePublicFile(string filename, byte[] data);
        Task DownloadAndView(string url, string localFolder, string filename);
        void CancelDownload();
        bool IsLocalFile(string filename);
        bool IsPublicFile(string filename);
        bool ShareFile(string filename, string mimetype = null);
        bool ViewFile(string filename, string mimetype = null);
        void LaunchStore(string parameter = null);
    }
}
