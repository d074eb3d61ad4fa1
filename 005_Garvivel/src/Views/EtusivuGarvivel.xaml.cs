/*
 * Front page for this app. It reuses the shared Etusivu page and overrides its factory hooks, so
 * the page and the user data are wrapped in this app's view-model subclasses. The membership card
 * layout is delegated to JasenkorttiBuilder, and the title comes from the app's custom language
 * texts.
 */
using KiltaMobiili.ViewModels;
using KiltaMobiili;
using KiltaMobiili.Language;
using Garvivel.BLL;
using KiltaMobiili.Views;
using KiltaMobiili.BLL;
using Garvivel.AppComponents;
using Garvivel.Language;
using Garvivel.ViewModels;
using Xamarin.Forms;

namespace Garvivel.Views
{
    public class EtusivuGarvivel : Etusivu
    {
        public EtusivuGarvivel() : base()
        {
            Title = LanguageManagerGarvivel.CustomContent.GarvivelJasenkortti;
        }

        protected override EtusivuViewModel CreatePageViewModel(KiltaMobiili.AppComponents.KiltaAuthenticationManager authManager, TahoViewModel tahoViewModel)
        {
            return new EtusivuViewModelGarvivel(authManager, tahoViewModel);
        }

        protected override TahoViewModel CreateViewModel(Taho userData, KiltaMobiili.Asetukset.AsetuksetBase asetukset)
        {
            return new TahoViewModelGarvivel(userData, asetukset, AppUserData.UserName);
        }

        /// <summary>
        /// Must stay async void to match the base hook, so the caller cannot await the card build.
        /// The officer flag is worked out first because the builder places the card text slightly
        /// higher for officers.
        /// </summary>
        protected override async void MuodostaJasenkortti(RelativeLayout containerEtu, RelativeLayout containerTaka, Image image, Image imageTaka)
        {
            bool onkoToimihenkilo = AppUserData.OnkoToimihenkilo(KiltaAuthenticationManager.UserData);

            await JasenkorttiBuilder.MuodostaJasenkortti(containerEtu, containerTaka, image, imageTaka, Asetukset, onkoToimihenkilo);
        }
    }
}
