/*
 * Contract with one member, for clearing a web view.
 */
namespace KiltaMobiili.AppComponents
{
    public interface IWebViewHandler
    {
        void ClearWebView();
    }
}
