/*
 * Shows the member benefits of one provider. The constructor builds the provider's description, a
 * hidden no-data label and a list whose rows bind to each benefit's Palvelu and Organisaatio. The
 * first OnAppearing fetches the benefits by the provider's Id, fills the list and reveals the
 * label when nothing came back. Tapping a row opens that benefit's Url.
 */
using KiltaMobiili.AppComponents;
using KiltaMobiili.AppComponents.Repositories;
using KiltaMobiili.BasePages;
using KiltaMobiili.BLL;
using KiltaMobiili.Language;
using System.Linq;
using Xamarin.Forms;

namespace KiltaMobiili.Views
{
    /// <summary>
    /// Yhden palveluntarjoajan jäsenedut; edun napautus avaa sen verkko-osoitteen.
    /// </summary>
    public class Jasenedut : BaseContentPage
    {
        private readonly TahoJasenpalvelukuvaus palveluntarjoaja;
        private readonly ListView lstEdut;
        private readonly Label lblEiEtuja;

        public Jasenedut(TahoJasenpalvelukuvaus palveluntarjoaja)
        {
            this.palveluntarjoaja = palveluntarjoaja;
            Title = palveluntarjoaja.TarjoajanNimi;

            lblEiEtuja = new Label { IsVisible = false, HorizontalTextAlignment = TextAlignment.Center, Text = LanguageManager.Labels.EiTietoja };
            lstEdut = new ListView { ItemTemplate = new DataTemplate(typeof(TextCell)) };
            lstEdut.ItemTemplate.SetBinding(TextCell.TextProperty, nameof(Jasenetu.Palvelu));
            lstEdut.ItemTemplate.SetBinding(TextCell.DetailProperty, nameof(Jasenetu.Organisaatio));
            // The tapped item is cast to Jasenetu because the list's items are the fetched result.
            lstEdut.ItemTapped += async (s, e) =>
            {
                UiUtils.ListView_ItemTapped(s, e);
                await UiUtils.OpenUriAsync(((Jasenetu)e.Item).Url);
            };

            Content = new StackLayout
            {
                Padding = new Thickness(10),
                Children = { new Label { Text = palveluntarjoaja.Kuvaus }, lblEiEtuja, lstEdut }
            };
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            // ContentCreated is set only after the fetch has finished, so later appearances of
            // this page instance reuse the list instead of fetching again.
            if (!ContentCreated)
            {
                IsBusy = true;
                var repo = new JasenetuUnifiedRepository(Asetukset.WebApiUrl, KiltaAuthenticationManager.AuthenticationToken);
                var result = await repo.HaeJasenedut(palveluntarjoaja.Id);
                lstEdut.ItemsSource = result.Result;
                // A null Result is treated like an empty one, so either case shows the no-data
                // label.
                lblEiEtuja.IsVisible = result.Result == null || !result.Result.Any();
                ContentCreated = true;
                IsBusy = false;
            }
        }
    }
}
