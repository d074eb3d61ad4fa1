/*
 * Shows the logged-in member's merit badges as a list of cards. The view model is created with the
 * page's authentication manager. It loads the badges for the user's TahoId on the first appearance
 * that passes the authentication check. The StackLayoutList then builds one card per item through
 * LuoRivi. An error label bound to IsError and Virheviesti sits above the list, and an activity
 * indicator overlays the scroll view in the same grid cell.
 */
using KiltaMobiili.BasePages;
using KiltaMobiili.BLL;
using KiltaMobiili.CustomControls;
using KiltaMobiili.Language;
using KiltaMobiili.ViewModels;
using Xamarin.Forms;

namespace KiltaMobiili.Views
{
    /// <summary>
    /// Jäsenen ansiomerkit: merkki, myöntöpäivä, esittäjä ja lisätieto. Tiedot haetaan sivun
    /// ensimmäisellä näyttökerralla.
    /// </summary>
    public class Ansiomerkit : BaseContentPage
    {
        private readonly AnsiomerkkiViewModel viewModel;

        public Ansiomerkit()
        {
            viewModel = new AnsiomerkkiViewModel(KiltaAuthenticationManager);
            BindingContext = viewModel;
            Title = LanguageManager.Labels.Ansiomerkit;
            BackgroundColor = Asetukset.Tyyli.KorttinakymanTaustavari;

            var lblVirhe = new Label { Margin = new Thickness(10, 25, 10, 10), HorizontalTextAlignment = TextAlignment.Center };
            lblVirhe.SetBinding(Label.TextProperty, nameof(AnsiomerkkiViewModel.Virheviesti));
            lblVirhe.SetBinding(IsVisibleProperty, nameof(AnsiomerkkiViewModel.IsError));

            // DataTemplate(LuoRivi) calls LuoRivi for every item, so each card gets its own
            // controls, and their bindings resolve against that item.
            var lstAnsiomerkit = new StackLayoutList { Spacing = 6, ItemTemplate = new DataTemplate(LuoRivi) };
            lstAnsiomerkit.SetBinding(StackLayoutList.ItemsSourceProperty, nameof(AnsiomerkkiViewModel.Ansiomerkit));

            var activityIndicator = new ActivityIndicator { VerticalOptions = LayoutOptions.Center, Color = Asetukset.Tyyli.ActivityIndicatorVari };
            activityIndicator.SetBinding(ActivityIndicator.IsRunningProperty, nameof(IsBusy));
            activityIndicator.SetBinding(IsVisibleProperty, nameof(IsBusy));

            Content = new Grid
            {
                Children =
                {
                    new ScrollView { Content = new StackLayout { Padding = new Thickness(6), Children = { lblVirhe, lstAnsiomerkit } } },
                    activityIndicator
                }
            };
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();

            // ContentCreated is set before the await, so another appearance during loading does
            // not start a second load. If the authentication check fails, the flag stays false and
            // the next appearance tries again.
            if (!ContentCreated && CheckAuthentication())
            {
                ContentCreated = true;
                await viewModel.LoadData(KiltaAuthenticationManager.UserData.TahoId);
            }
        }

        /// <summary>
        /// Ansiomerkin kortti: ikoni, merkki, myöntöpäivä, esittäjä ja lisätieto.
        /// </summary>
        private View LuoRivi()
        {
            var icon = new CustomLabel { HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Start, TextColor = Asetukset.Tyyli.IkoniVari, Style = (Style)Application.Current.Resources["BasicIcon"] };
            icon.SetBinding(Label.TextProperty, nameof(AnsiomerkkiTieto.Icon));

            var lblMerkki = new Label { Style = Styles.BoldBasicTextStyle };
            // Dotted path: the badge name lives on each item's AnsiomerkkiInfo object, not on the
            // item itself.
            lblMerkki.SetBinding(Label.TextProperty, "AnsiomerkkiInfo.Ansiomerkki");
            var lblMyonnetty = new Label { Style = Styles.SmallListHeaderStyle };
            lblMyonnetty.SetBinding(Label.TextProperty, nameof(AnsiomerkkiTieto.MyonnettupvmTxt));
            var lblEsittaja = new Label { Style = Styles.SmallListHeaderStyle };
            lblEsittaja.SetBinding(Label.TextProperty, nameof(AnsiomerkkiTieto.Esittajayhdistys));
            var lblInfo = new Label { Style = Styles.SmallListHeaderStyle };
            lblInfo.SetBinding(Label.TextProperty, nameof(AnsiomerkkiTieto.Info));

            var tiedot = new StackLayout { Spacing = 1, Children = { lblMerkki, lblMyonnetty, lblEsittaja, lblInfo } };
            Grid.SetColumn(tiedot, 1);

            // Star widths 16 and 84 split the row proportionally. For example, on a 300-unit row
            // the icon column gets 48 and the text column 252.
            var rivi = new Grid
            {
                ColumnDefinitions = { new ColumnDefinition { Width = new GridLength(16, GridUnitType.Star) }, new ColumnDefinition { Width = new GridLength(84, GridUnitType.Star) } },
                Children = { icon, tiedot }
            };
            // The row is wrapped in the shared card outer and main styles, so each badge appears
            // as its own card.
            return new Grid { Style = Styles.CardOuterStyle, Children = { new StackLayout { Style = Styles.CardMainStyle, Children = { rivi } } } };
        }
    }
}
