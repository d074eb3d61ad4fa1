/*
 * Puts text on the Android clipboard for shared code through the dependency service, replacing the
 * current clip.
 */
using KiltaMobiili.AppComponents;
using Android.Content;
using Xamarin.Forms;

[assembly: Dependency(typeof(KiltaMobiili.Droid.DependencyServices.ClipboardService_Android))]
namespace KiltaMobiili.Droid.DependencyServices
{
    public class ClipboardService_Android : IClipboardService
    {
        public void CopyToClipboard(string text)
        {
            var clipboard = (ClipboardManager)Forms.Context.GetSystemService(Context.ClipboardService);

            // The first argument is only the clip's label; the text passed in is the clip's
            // content.
            var clip = ClipData.NewPlainText("xxx_title", text);
            clipboard.PrimaryClip = clip;
        }

    }
}
