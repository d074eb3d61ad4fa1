/*
 * Holds a title and URL for a browser page; both are set once in the constructor.
 */
namespace KiltaMobiili.ViewModels
{
    /// <summary>
    /// Selainsivun otsikko ja osoite.
    /// </summary>
    public class WebViewPageViewModel : ViewModelBase
    {
        public WebViewPageViewModel(string title, string uri)
        {
            Title = title;
            Url = uri;
        }

        public string Title { get; }

        public string Url { get; }
    }
}
