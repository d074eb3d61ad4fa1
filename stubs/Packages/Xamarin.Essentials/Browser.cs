// Stand-in for Browser of Xamarin.Essentials (whose netstandard build throws off the phone):
// each opened address is printed as one line ("[Browser] open <uri>") and kept in Browser.Opened.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public enum BrowserLaunchMode
    {
        SystemPreferred,
        External
    }

    public static class Browser
    {
        /// <summary>The addresses opened, as given, oldest first.</summary>
        public static List<string> Opened { get; } = new List<string>();

        public static Task<bool> OpenAsync(Uri uri)
        {
            return OpenAsync(uri, BrowserLaunchMode.SystemPreferred);
        }

        public static Task<bool> OpenAsync(Uri uri, BrowserLaunchMode launchMode)
        {
            if (uri == null) throw new ArgumentNullException(nameof(uri));
            lock (Opened)
            {
                Opened.Add(uri.OriginalString);
            }
            Console.Out.WriteLine("[Browser] open " + uri.OriginalString);
            return Task.FromResult(true);
        }
    }
}
