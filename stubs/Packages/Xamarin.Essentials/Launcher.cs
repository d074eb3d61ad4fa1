// Stand-in for Launcher, OpenFileRequest and ShareFile of Xamarin.Essentials (whose netstandard
// build throws off the phone): each opened address or file is printed as one line
// ("[Launcher] open <uri>") and kept in Launcher.Opened.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public class ShareFile
    {
        public ShareFile(string fullPath)
        {
            FullPath = fullPath;
        }

        public string FullPath { get; }
    }

    public class OpenFileRequest
    {
        public OpenFileRequest(string title, ShareFile file)
        {
            Title = title;
            File = file;
        }

        public string Title { get; set; }
        public ShareFile File { get; set; }
    }

    public static class Launcher
    {
        /// <summary>What was opened, oldest first: the address as given, or a file's full path.</summary>
        public static List<string> Opened { get; } = new List<string>();

        public static Task OpenAsync(Uri uri)
        {
            if (uri == null) throw new ArgumentNullException(nameof(uri));
            Record("open", uri.OriginalString);
            return Task.CompletedTask;
        }

        public static Task OpenAsync(OpenFileRequest request)
        {
            if (request?.File == null) throw new ArgumentNullException(nameof(request));
            Record("open file", request.File.FullPath);
            return Task.CompletedTask;
        }

        private static void Record(string verb, string target)
        {
            lock (Opened)
            {
                Opened.Add(target);
            }
            Console.Out.WriteLine("[Launcher] " + verb + " " + target);
        }
    }
}
