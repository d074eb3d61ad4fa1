/*
 * Shows the events tab: the constructor builds a view model from the page's authentication manager
 * and binds it, data reloads whenever the page appears, and a tapped entry opens either the
 * event's web sign-up link or an event info page, chosen by a setting.
 */
using System;
using KiltaMobiili.AppComponents;
using KiltaMobiili.BasePages;
using KiltaMobiili.BLL;
using KiltaMobiili.ViewModels;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace KiltaMobiili.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Tapahtumat : BaseContentPage
    {
        private readonly TapahtumatViewModel _viewModel;

        public Tapahtumat()
        {
            InitializeComponent();
            _viewModel = new TapahtumatViewModel(KiltaAuthenticationManager);
            BindingContext = _viewModel;
            // Muodostetaan tabille tarvittavat indikaattorit
            this.SetBinding(Page.IconImageSourceProperty, "Asetukset.TabKuvakeTapahtumat");
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Runs on every appearance, including the return from a pushed info page, not only the
            // first.
            _viewModel.LoadData();
        }

        [SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "Samanniminen kuin ListViewin tapahtuma")]
        private async void listView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var selection = e.CurrentSelection
                .Cast<GenericListItem>()
                .FirstOrDefault();

            // Clearing the selection below raises this handler again with nothing selected, and
            // that call ends here.
            if (selection is null)
                return;

            // Clearing lets the same entry be tapped again.
            listView.SelectedItem = null;
            // The cast throws if an entry's Tag holds anything other than a Tapahtuma.
            var tapahtuma = (Tapahtuma)selection.Tag;
            if (Asetukset.AvataanTapahtumatSuoraanVerkkosivulle)
            {
                await UiUtils.OpenUriAsync(tapahtuma.WebIlmoLinkki);
            }
            else
            {
                Page tapahtumaEsittelyPage = Asetukset.PageManager.GetEventInfoPage(tapahtuma);
                await Navigation.PushAsync(tapahtumaEsittelyPage);
            }
        }
    }
}
