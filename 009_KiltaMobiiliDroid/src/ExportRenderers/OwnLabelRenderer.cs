/*
 * Replaces the renderer for every Label so its typeface is loaded from an app asset. It uses the
 * label's own FontFamily if set; otherwise it uses the configured default font, or the bold
 * default for bold labels.
 */
using Xamarin.Forms.Platform.Android;
using KiltaMobiili.Asetukset;
using Android.Graphics;
using Xamarin.Forms;
using Android.Content;

[assembly: ExportRenderer(typeof(Label), typeof(KiltaMobiili.Droid.ExportRenderers.OwnLabelRenderer))]
namespace KiltaMobiili.Droid.ExportRenderers
{
    // Own Label renderer to change Title text font
    public class OwnLabelRenderer : LabelRenderer
    {
        public OwnLabelRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Label> e)
        {
            base.OnElementChanged(e);

            // Nothing changes when neither a FontFamily nor a regular default font is set. Only
            // the regular default is tested, so a bold label takes the bold setting whatever its
            // value.
            if (e.NewElement.FontFamily != null || AsetuksetBase.HaeAsetukset().Tyyli.OletusFontti != null)
            {
                string font;

                if (e.NewElement.FontFamily != null)
                {
                    font = e.NewElement.FontFamily;

                }
                else if (e.NewElement.FontAttributes == FontAttributes.Bold)
                {
                    font = AsetuksetBase.HaeAsetukset().Tyyli.OletusFonttiBold;
                }
                else
                {
                    font = AsetuksetBase.HaeAsetukset().Tyyli.OletusFontti;
                }

                // The font name is treated as an asset file path, so it must name a font file in
                // the app's assets or CreateFromAsset throws.
                Control.Typeface = Typeface.CreateFromAsset(Xamarin.Forms.Forms.Context.Assets, font);
            }
        }
    }
}
