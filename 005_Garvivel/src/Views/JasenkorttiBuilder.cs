/*
 * Lays out the membership card. It places a bound text block on the front image and an arrow icon
 * on both the front and back images, each at fractional positions relative to the image. It then
 * animates the front arrow into view. The font size and text width come from the front image's
 * WidthRequest, so that value must already be set when this runs.
 */
using System.Threading.Tasks;
using KiltaMobiili;
using KiltaMobiili.CustomControls;
using KiltaMobiili.Views;
using Xamarin.Forms;

namespace Garvivel.Views
{
    public class JasenkorttiBuilder
    {
        /// <summary>
        /// Horizontal position fraction handed to Jasenkorttibuilder.LisaaElementti for the text
        /// block.
        /// </summary>
        private const double LeftSideMarginal = 0.06;

        public static async Task MuodostaJasenkortti(RelativeLayout containerEtu, RelativeLayout containerTaka, Image imgJasenkortti, Image imgJasenkorttiTaka, KiltaMobiili.Asetukset.AsetuksetBase asetukset, bool onkoToimihenkilo)
        {
            // One twentieth of the image width, used as the font size. For example, a 300-wide
            // image gives a font size of 15.
            double marginLeft = imgJasenkortti.WidthRequest / 20;

            var layoutTeksti = new StackLayout();
            var lblTeksti = new Label
            {
                FontSize = marginLeft,
                TextColor = asetukset.Tyyli.KortinTekstiVari
            };
            // The binding path goes through a TahoViewModel property, so the label's binding
            // context must expose one with JasenkortinTeksti.
            lblTeksti.SetBinding(Label.TextProperty, $"{nameof(KiltaMobiili.ViewModels.TahoViewModel)}.{nameof(KiltaMobiili.ViewModels.TahoViewModel.JasenkortinTeksti)}");

            layoutTeksti.Children.Add(lblTeksti);
            layoutTeksti.WidthRequest = imgJasenkortti.WidthRequest * 0.92;

            // Vertical position fraction for the text: 0.42 normally and 0.4 for officers.
            double korotus = 0.42;
            if (onkoToimihenkilo) korotus = 0.4;

            // The front arrow starts at scale 0.1 so it can grow in, while the back arrow is shown
            // at full size straight away.
            var lblNuoliEtu = new CustomLabel { Style = Styles.IconStyle, TextColor = asetukset.Tyyli.KortinTekstiVari, Text = asetukset.Tekstit.IconNuoli, Scale = 0.1 };
            var lblNuoliTaka = new CustomLabel { Style = Styles.IconStyle, TextColor = asetukset.Tyyli.KortinTekstiVari, Text = asetukset.Tekstit.IconNuoli, Scale = 1 };

            Jasenkorttibuilder.LisaaElementti(containerEtu, imgJasenkortti, layoutTeksti, LeftSideMarginal, korotus);
            Jasenkorttibuilder.LisaaElementti(containerEtu, imgJasenkortti, lblNuoliEtu, 0.83, 0.73);
            Jasenkorttibuilder.LisaaElementti(containerTaka, imgJasenkorttiTaka, lblNuoliTaka, 0.83, 0.73);

            try
            {
                // Grows the arrow to full size over 3000 ms with a bounce. If the animation
                // throws, the catch sets the scale to 1 so the arrow is not left tiny.
                await lblNuoliEtu.ScaleTo(1, 3000, Easing.BounceOut);
            }
            catch
            {
                lblNuoliEtu.Scale = 1;
            }
        }
    }
}
