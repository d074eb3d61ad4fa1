/*
 * Shows one news feed as a list of tappable rows, bound to an RSSPageViewModel that is either
 * passed in or built from a feed address. Each appearance calls LueRSS, and the results reach the
 * screen through the RssCollection, Virheviesti and IsError bindings. Each row binds to an
 * UutinenViewModel and runs its TapCommand when tapped.
 */
using KiltaMobiili.BasePages;
using KiltaMobiili.ViewModels;
using Xamarin.Forms;

namespace KiltaMobiili.Views
{
    /// <summary>
    /// Yhden uutissyötteen uutiset listana; uutisen napautus avaa sen linkin.
    /// </summary>
    public class RSSPage : BaseContentPage
    {
        private readonly RSSPageViewModel viewModel;

        /// <summary>
        /// Syötteen uutiset uusin ensin, ilman aikarajausta.
        /// </summary>
        public RSSPage(string feedUrl, string title) : this(new RSSPageViewModel(feedUrl, false, 0), title)
        {
        }

        public RSSPage(RSSPageViewModel viewModel, string title)
        {
            this.viewModel = viewModel;
            Title = title;
            BindingContext = viewModel;

            var lblVirhe = new Label { Margin = new Thickness(10, 25, 10, 10), HorizontalTextAlignment = TextAlignment.Center };
            lblVirhe.SetBinding(Label.TextProperty, nameof(RSSPageViewModel.Virheviesti));
            lblVirhe.SetBinding(IsVisibleProperty, nameof(RSSPageViewModel.IsError));

            // DataTemplate(LuoRivi) calls LuoRivi once for each row view the list creates.
            var lstUutiset = new CollectionView { ItemTemplate = new DataTemplate(LuoRivi) };
            lstUutiset.SetBinding(ItemsView.ItemsSourceProperty, nameof(RSSPageViewModel.RssCollection));

            var activityIndicator = new ActivityIndicator { VerticalOptions = LayoutOptions.Center, Color = Asetukset.Tyyli.ActivityIndicatorVari };
            // nameof(IsBusy) supplies only the string "IsBusy", and the path resolves against
            // BindingContext, so the indicator follows the view model's IsBusy and not the page's.
            activityIndicator.SetBinding(ActivityIndicator.IsRunningProperty, nameof(IsBusy));
            activityIndicator.SetBinding(IsVisibleProperty, nameof(IsBusy));

            Content = new Grid { Children = { new StackLayout { Children = { lblVirhe, lstUutiset } }, activityIndicator } };
        }

        /// <summary>
        /// Uutisrivi: otsikko ja päivämäärä; Evdanorin syötteessä otsikko isolla ja lihavoituna.
        /// </summary>
        private View LuoRivi()
        {
            var lblOtsikko = new Label { Style = Styles.BoldBasicTextStyle };
            // The flag is read when a row is created and is not bound, so every row made by this
            // template uses the title size chosen at that moment.
            if (viewModel.IsBoldedAndLargeFont)
            {
                lblOtsikko.FontSize = Device.GetNamedSize(NamedSize.Large, typeof(Label));
            }
            lblOtsikko.SetBinding(Label.TextProperty, nameof(UutinenViewModel.Otsikko));

            var lblPvm = new Label { Style = Styles.SmallListHeaderStyle };
            // Formats the date as a two-digit day and month and a four-digit year, separated by
            // dots.
            lblPvm.SetBinding(Label.TextProperty, nameof(UutinenViewModel.Pvm), stringFormat: "{0:dd.MM.yyyy}");

            var tap = new TapGestureRecognizer();
            tap.SetBinding(TapGestureRecognizer.CommandProperty, nameof(UutinenViewModel.TapCommand));

            var rivi = new StackLayout { Padding = new Thickness(15, 10), Children = { lblOtsikko, lblPvm } };
            rivi.GestureRecognizers.Add(tap);
            return rivi;
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            // Runs on every appearance, so returning to the page reads the feed again.
            await viewModel.LueRSS();
        }
    }
}
