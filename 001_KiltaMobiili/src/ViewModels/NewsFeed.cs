/*
 * Holds a feed URL and an item limit set at construction; both stay settable afterwards.
 */
namespace KiltaMobiili.ViewModels
{
    public class NewsFeed
    {
        public NewsFeed(string feedUrl, int limitTo)
        {
            Url = feedUrl;
            LimitTo = limitTo;
        }
        public string Url { get; set; }
        public int LimitTo { get; set; }
    }
}
