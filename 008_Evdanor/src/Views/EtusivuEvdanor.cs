/*
 * Specializes the base front page by setting its title from the app settings, supplying the
 * Evdanor view model, and building the member card through JasenkorttiBuilder from the signed-in
 * user's data.
 */
using System;
using Evdanor.ViewModels;
using Xamarin.Forms;
using KiltaMobiili.AppComponents;
using KiltaMobiili.Views;
using Xamarin.Essentials;
using KiltaMobiili.ViewModels;

namespace Evdanor.Views
{
    public class EtusivuEvdanor : Etusivu
    {
        public EtusivuEvdanor()
        {
            Title = Asetukset.Sovellusnimi;
        }

        /// <summary>
        /// The override makes the base page use the Evdanor view model.
        /// </summary>
        protected override EtusivuViewModel CreatePageViewModel(KiltaAuthenticationManager authManager, TahoViewModel tahoViewModel)
        {
            return new EtusivuViewModelEvdanor(authManager, tahoViewModel);
        }

        protected async override void MuodostaJasenkortti(RelativeLayout containerEtu, RelativeLayout containerTaka, Image image, Image imageTaka)
        {
            // Because the method is async void, control returns to the base page at this await,
            // and the card finishes building afterwards.
            await JasenkorttiBuilder.MuodostaJasenkortti(containerEtu, containerTaka, image, KiltaAuthenticationManager.UserData, Asetukset);
        }
    }
}
