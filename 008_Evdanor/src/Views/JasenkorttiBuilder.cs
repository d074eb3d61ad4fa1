/*
 * Builds the text layer of a card over its image: one label bound to
 * "TahoViewModel.JasenkortinTeksti", sized from the image width and placed into the front
 * container through the shared Jasenkorttibuilder helper.
 */
using System.Threading.Tasks;
using KiltaMobiili.ViewModels;
using Xamarin.Forms;
using Label = Xamarin.Forms.Label;

namespace Evdanor.Views
{
    public class JasenkorttiBuilder
    {
        private const double LeftSideMarginal = 0.19;

        public static async Task MuodostaJasenkortti(RelativeLayout container, RelativeLayout containerTaka, Image imgJasenkortti, KiltaMobiili.BLL.Taho t, KiltaMobiili.Asetukset.AsetuksetBase asetukset)
        {
            // The font scales with the card, so an image width of 270 gives a font size of 10.
            var fontkoko = imgJasenkortti.WidthRequest / 27;
            var panel = new StackLayout();
            var kortinTeksti = new Label()
            {
                FontSize = fontkoko,
                TextColor = asetukset.Tyyli.KortinTekstiVari
            };
            kortinTeksti.SetBinding(Label.TextProperty, "TahoViewModel.JasenkortinTeksti");
            panel.Children.Add(kortinTeksti);
            panel.WidthRequest = imgJasenkortti.WidthRequest * 0.85;
            // The panel starts 0.19 and 0.3 relative to the image, and is 85% of its width.
            KiltaMobiili.Views.Jasenkorttibuilder.LisaaElementti(container, imgJasenkortti, panel, LeftSideMarginal, 0.3);
        }
    }
}
