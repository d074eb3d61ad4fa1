/*
 * Declares a platform service that copies a text string to the clipboard.
 */
namespace KiltaMobiili.AppComponents
{
    public interface IClipboardService
    {
        void CopyToClipboard(string text);
    }
}
