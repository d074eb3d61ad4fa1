/*
 * Shows every service provider in one ListView of PalveluntarjoajaCustomCell rows. A notice label
 * is shown while EiEtuja is true, and an activity indicator shares the grid cell over the list.
 */
using KiltaMobiili.BasePages;
using KiltaMobiili.Language;
using KiltaMobiili.ViewModels;
using Xamarin.Forms;

namespace KiltaMobiili.Views
{
    /// <summary>
    /// Liiton ja yhdistysten kaikki palveluntarjoajat yhtenä listana ilman kategorioita.
    /// </summary>
    public class EdutKaikkiListana : BaseContentPage
    {
        private readonly EdutKaikkiListanaViewModel viewModel = new EdutKaikkiListanaViewModel();

        public EdutKaikkiListana()
        {
            Title = LanguageManager.Labels.EdutJaAlennukset;
            BindingContext = viewModel;

            var lblEiEtuja = new Label { Margin = new Thickness(10, 25, 10, 10), HorizontalTextAlignment = TextAlignment.Center, Text = LanguageManager.Messages.JasenetujaEiSaatavilla };
            lblEiEtuja.SetBinding(IsVisibleProperty, nameof(EdutKaikkiListanaViewModel.EiEtuja));

            // Rows cannot be selected, and each row's height follows its own cell content.
            var lstEdut = new ListView { HasUnevenRows = true, SelectionMode = ListViewSelectionMode.None, ItemTemplate = new DataTemplate(typeof(PalveluntarjoajaCustomCell)) };
            lstEdut.SetBinding(ListView.ItemsSourceProperty, nameof(EdutKaikkiListanaViewModel.KaikkiEdut));

            var activityIndicator = new ActivityIndicator { VerticalOptions = LayoutOptions.Center, Color = Asetukset.Tyyli.ActivityIndicatorVari };
            activityIndicator.SetBinding(ActivityIndicator.IsRunningProperty, nameof(IsBusy));
            activityIndicator.SetBinding(IsVisibleProperty, nameof(IsBusy));

            Content = new Grid { Children = { new StackLayout { Children = { lblEiEtuja, lstEdut } }, activityIndicator } };
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Called on every appearance, so the list is reloaded each time the page is shown. The
            // call is not awaited, so the page appears at once and fills in when KaikkiEdut
            // changes.
            viewModel.LoadData(true, true);
        }
    }
}
