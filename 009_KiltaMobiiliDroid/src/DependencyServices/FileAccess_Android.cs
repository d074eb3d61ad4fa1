/*
 * Gives the app file access on Android. It saves and reads byte arrays in a "materials" folder
 * under the personal folder, downloads a file once and opens it in another app, and hands files to
 * other apps for sharing or viewing through a FileProvider URI. GetFullPath is shared by the save,
 * load, exists, share and view methods, so they all work in one folder. DownloadAndView instead
 * uses the folder it is given. One static WebClient serves every download, so CancelDownload
 * cancels whatever download that client is running. IsPublicFile always reports false, and
 * SavePublicFile returns without writing.
 */
using Android.App;
using System.IO;
using Android.Webkit;
using Xamarin.Forms;
using KiltaMobiili.Droid.DependencyServices;
using KiltaMobiili.WebApi;
using System.Net;
using Android.Content;
using System.Threading.Tasks;
using System;
using Xamarin.Essentials;
using KiltaMobiili.Asetukset;

[assembly: Dependency(typeof(FileAccess_Android))]
namespace KiltaMobiili.Droid.DependencyServices
{
    public class FileAccess_Android : IFileAccess
    {
        /// <summary>
        /// Creates the folder on first use. The path already ends in "/", so Path.Combine only
        /// appends the name: "a.pdf" becomes &lt;personal&gt;/materials/a.pdf.
        /// </summary>
        string GetFullPath(string filename)
        {
            string path = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
            path += $"/materials/";

            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }

            return Path.Combine(path, filename);
        }

        /// <summary>
        /// WriteAllBytes replaces any existing file with the same name.
        /// </summary>
        public void SaveLocalFile(string filename, byte[] data)
        {
            var filepath = GetFullPath(filename);
            File.WriteAllBytes(filepath, data);
        }

        /// <summary>
        /// Downloads only when localFolder/filename does not exist yet, so an existing copy is
        /// reopened rather than fetched again. Every exception is swallowed, including a cancelled
        /// download or no app able to open the file, and the task still completes normally.
        /// </summary>
        public async Task DownloadAndView(string sourceURL, string localFolder, string filename)
        {
            try
            {
                string path = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), localFolder);
                var filePath = Path.Combine(path, filename);

                if (!File.Exists(filePath))
                {
                    if (!Directory.Exists(path))
                    {
                        Directory.CreateDirectory(path);
                    }

                    await _webClient.DownloadFileTaskAsync(sourceURL, filePath);
                }

                // The file name is passed as the title of the open request, and the system picks
                // the app that opens the file.
                var request = new OpenFileRequest(filename, new Xamarin.Essentials.ShareFile(filePath));

                await Launcher.OpenAsync(request);

            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// _webClient is static, so this cancels a download started through any instance of this
        /// class.
        /// </summary>
        public void CancelDownload()
        {
            _webClient.CancelAsync();
        }

        /// <summary>
        /// Reads from the same materials folder that SaveLocalFile writes to, and throws if the
        /// file is not there.
        /// </summary>
        public byte[] LoadPublicFile(string filename)
        {
            var filepath = GetFullPath(filename);
            return File.ReadAllBytes(filepath);
        }

        public bool IsLocalFile(string filename)
        {
            var filepath = GetFullPath(filename);
            return (File.Exists(filepath));
        }

        public bool IsPublicFile(string filename)
        {
            return false;
        }

        public void SavePublicFile(string filename, byte[] data)
        {
            return;
        }

        public bool ShareFile(string filename, string mimetype = null)
        {
            var filepath = GetFullPath(filename);
            try
            {
                Java.IO.File f = new Java.IO.File(filepath);

                // The authority "<package>.fileprovider" must match a FileProvider the app
                // declares, or GetUriForFile throws.
                string pn = (Xamarin.Forms.Forms.Context as Activity).PackageName;

                Android.Net.Uri uri = AndroidX.Core.Content.FileProvider.GetUriForFile(
                    Xamarin.Forms.Forms.Context as Activity,
                    pn + ".fileprovider",
                    f);

                Xamarin.Forms.Forms.Context.GrantUriPermission(pn, uri, ActivityFlags.GrantReadUriPermission);

                Intent intent = new Intent();
                // SetFlags replaces the whole flag set, so after the next line only NewTask
                // remains. The read grant is added later with AddFlags.
                intent.SetFlags(ActivityFlags.ClearTop);
                intent.SetFlags(ActivityFlags.NewTask);
                intent.SetAction(Intent.ActionSend);

                intent.SetType("*/*");

                intent.PutExtra(Intent.ExtraStream, uri);

                intent.AddFlags(ActivityFlags.GrantReadUriPermission);

                var chooserIntent = Intent.CreateChooser(intent, "");
                chooserIntent.SetFlags(ActivityFlags.ClearTop);
                chooserIntent.SetFlags(ActivityFlags.NewTask);

                // The activity is started from the application context, which is why NewTask is
                // set on the chooser.
                Android.App.Application.Context.StartActivity(chooserIntent);
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine(String.IsNullOrWhiteSpace(ex?.Message) ? "Unable to save file to client" : ex.Message);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Only ActivityNotFoundException is turned into false; any other exception propagates to
        /// the caller.
        /// </summary>
        public bool ViewFile(string filename, string mimetype = null)
        {
            var filepath = GetFullPath(filename);
            var file = new Java.IO.File(filepath);

            string pn = (Xamarin.Forms.Forms.Context as Activity).PackageName;

            try
            {
                if (mimetype == null)
                {
                    int i = filename.LastIndexOf(".");
                    if (i > 0)
                    {
                        string ext = filename.Substring(i + 1);
                        mimetype = Android.Webkit.MimeTypeMap.Singleton.GetMimeTypeFromExtension(ext)?.ToLower();
                    }

                    if (string.IsNullOrEmpty(mimetype))
                    {
                        mimetype = "*/*";
                    }
                }

                Android.Net.Uri uri = AndroidX.Core.Content.FileProvider.GetUriForFile(
                    Xamarin.Forms.Forms.Context as Activity,
                    pn + ".fileprovider",
                    file);

                Xamarin.Forms.Forms.Context.GrantUriPermission(pn, uri, ActivityFlags.GrantReadUriPermission);

                Intent intent = new Intent(Intent.ActionView, uri);
                // The flags are combined with a bitwise or, so both stay set.
                intent.SetFlags(ActivityFlags.ClearTop | ActivityFlags.GrantReadUriPermission);
                intent.SetDataAndType(uri, mimetype);

                Xamarin.Forms.Forms.Context.StartActivity(intent);
            }
            catch (ActivityNotFoundException)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// With no parameter, the search is for this app's own package name. It tries the Play
        /// Store's market: scheme first and falls back to the web store if starting that intent
        /// throws.
        /// </summary>
        public void LaunchStore(string parameter)
        {
            if (parameter == null)
            {
                parameter = (Xamarin.Forms.Forms.Context as Activity).PackageName;
            }

            try
            {
                Xamarin.Forms.Forms.Context.StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse("market://search?q=" + parameter)));
            }
            catch (Exception)
            {
                Xamarin.Forms.Forms.Context.StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse("http://play.google.com/store/search?q=" + parameter)));
            }
        }

        private static WebClient _webClient = new WebClient();
    }
}
