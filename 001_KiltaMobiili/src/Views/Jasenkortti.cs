/*
 * Shows the logged-in member's card. The title adds the current year and the BindingContext wraps
 * the user data in a TahoViewModel. MuodostaKortti sizes a card image from the screen width and
 * lays the bound card text over it through Jasenkorttibuilder.
 */
using System;
using KiltaMobiili.AppComponents;
using KiltaMobiili.BasePages;
using KiltaMobiili.ViewModels;
using Xamarin.Forms;

namespace KiltaMobiili.Views
{
    /// <summary>
    /// Jäsenkortti omana sivunaan: korttikuva, jonka päällä jäsenen kortin teksti, ja kortin vuosi.
    /// BindingContext on kirjautuneen jäsenen TahoViewModel.
    /// </summary>
    public class Jasenkortti : BaseContentPage
    {
        public Jasenkortti()
        {
            Title = Asetukset.Tekstit.JasenkorttiJasenkorttiVuosi + " " + DateTime.Now.Year;
            BindingContext = new TahoViewModel(KiltaAuthenticationManager.UserData, Asetukset);

            var relativelayout = new RelativeLayout
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
            };
            MuodostaKortti(relativelayout);
            Content = relativelayout;
        }

        /// <summary>
        /// Lisää annettuun asetteluun korttikuvan ja sen päälle kortin tekstin (TahoViewModelin JasenkortinTeksti).
        /// </summary>
        protected void MuodostaKortti(RelativeLayout container)
        {
            int naytonLeveys = UiUtils.GetScreenWidth();
            // A screen width of 0 or less falls back to 360, and the padding's left plus right is
            // then taken off. With 360 and 20 of padding, leveys is 340, giving an image of 340 ×
            // 214.2, a font size of 17 and a text width of 306.
            double leveys = (naytonLeveys > 0 ? naytonLeveys : 360) - Asetukset.Tyyli.JasenkortinPadding.HorizontalThickness;
            var kortinKuva = new Image { Aspect = Aspect.AspectFit, WidthRequest = leveys, HeightRequest = leveys * 0.63 };
            if (!string.IsNullOrEmpty(Asetukset.KuvaJasenkortti))
            {
                // Without a configured picture the image still keeps its size, so the text stays
                // anchored to it.
                kortinKuva.Source = Asetukset.KuvaJasenkortti;
            }
            container.Children.Add(kortinKuva, Constraint.Constant(0), Constraint.Constant(0));

            var teksti = new Label { FontSize = leveys / 20, TextColor = Asetukset.Tyyli.KortinTekstiVari, WidthRequest = leveys * 0.9 };
            teksti.SetBinding(Label.TextProperty, nameof(TahoViewModel.JasenkortinTeksti));
            // The text starts 5 % across and 40 % down the image; for a 340 × 214.2 image that is
            // about 17 and 86 from its corner.
            Jasenkorttibuilder.LisaaElementti(container, kortinKuva, teksti, 0.05, 0.4);
        }
    }
}
