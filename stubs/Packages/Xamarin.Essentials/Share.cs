// Stand-in for Share and ShareTextRequest of Xamarin.Essentials (whose netstandard build throws
// off the phone): each share is printed as one line ("[Share] title | text | uri") and kept in
// Share.Requests.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public class ShareTextRequest
    {
        public string Title { get; set; }
        public string Text { get; set; }
        public string Uri { get; set; }
    }

    public static class Share
    {
        /// <summary>The share requests made, oldest first.</summary>
        public static List<ShareTextRequest> Requests { get; } = new List<ShareTextRequest>();

        public static Task RequestAsync(ShareTextRequest request)
        {
            if (request == null) throw new ArgumentNullException(nameof(request));
            if (string.IsNullOrEmpty(request.Text) && string.IsNullOrEmpty(request.Uri))
                throw new ArgumentException("Both the text and the uri are empty.", nameof(request));
            lock (Requests)
            {
                Requests.Add(request);
            }
            Console.Out.WriteLine("[Share] " + OneLine(request.Title) + " | " + OneLine(request.Text) + " | " + request.Uri);
            return Task.CompletedTask;
        }

        private static string OneLine(string s) => s?.Replace("\r\n", " ").Replace("\n", " ").Replace("\r", " ");
    }
}
