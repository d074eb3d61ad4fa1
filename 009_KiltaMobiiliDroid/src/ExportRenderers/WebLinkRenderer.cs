/*
 * Renders a WebLink label with a typeface loaded from the asset named by its FontFamily. When that
 * asset cannot be loaded, the platform font is kept.
 */
using Android.Content;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Android.Graphics;

[assembly: ExportRenderer(typeof(KiltaMobiili.CustomControls.WebLink), typeof(KiltaMobiili.Droid.ExportRenderers.WebLinkRenderer))]
namespace KiltaMobiili.Droid.ExportRenderers
{
    // Own Label renderer to change Title text font
    public class WebLinkRenderer : LabelRenderer
    {
        public WebLinkRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Label> e)
        {
            base.OnElementChanged(e);

            // A label without a FontFamily keeps the platform font.
            if (e.NewElement.FontFamily != null)
            {
                try
                {
                    var tv = Control;
                    // CreateFromAsset throws a Java RuntimeException for a missing or unreadable
                    // font asset. The empty catch below handles that case.
                    var typeface = Typeface.CreateFromAsset(Xamarin.Forms.Forms.Context.Assets, e.NewElement.FontFamily);
                    tv.Typeface = typeface;
                }
                catch (Java.Lang.RuntimeException) { }
            }
        }
    }
}
