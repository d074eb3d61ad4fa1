/*
 * Copies text to the Android system clipboard as plain text. It is reached through the
 * Xamarin.Forms dependency service registration above.
 */
using Android.Content;
using Xamarin.Forms;
using KiltaMobiili.Droid.DependencyServices;
using KiltaMobiili.AppComponents;

[assembly: Dependency(typeof(ClipboardService_Android))]
namespace KiltaMobiili.Droid.DependencyServices
{
    public class ClipboardService_Android : IClipboardService
    {
        public void CopyToClipboard(string text)
        {
            ClipboardManager clipboard = (ClipboardManager)Forms.Context.GetSystemService(Context.ClipboardService);
            // The first argument is only the clip's label. The pasted content is the text
            // argument.
            ClipData clip = ClipData.NewPlainText("xxx_title", text);
            clipboard.PrimaryClip = clip;
        }
    }
}
