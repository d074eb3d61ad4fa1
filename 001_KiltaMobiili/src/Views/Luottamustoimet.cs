/*
 * Shows positions of trust as cards loaded through LuottamustoimetViewModel, which also supplies
 * the title, error text and state flags. Each card is built by LuoRivi, which uses Rivi to put an
 * icon column beside one or more labels. Loading starts from OnAppearing and is guarded by the
 * view model's DataLoaded and IsBusy flags, so it runs at most once at a time.
 */
using KiltaMobiili.BasePages;
using KiltaMobiili.BLL;
using KiltaMobiili.CustomControls;
using KiltaMobiili.ViewModels;
using Xamarin.Forms;

namespace KiltaMobiili.Views
{
    /// <summary>
    /// Luottamustoimet listana: tehtävä, henkilö, organisaatio ja alkupäivä. Tiedot haetaan
    /// sivun ensimmäisellä näyttökerralla (näkymämalli lisää tulokset kokoelmaansa).
    /// </summary>
    public class Luottamustoimet : BaseContentPage
    {
        /// <summary>
        /// BindingContext for the page; each card's labels bind instead to their own Luottamustoimi
        /// item.
        /// </summary>
        private readonly LuottamustoimetViewModel viewModel;

        public Luottamustoimet()
        {
            viewModel = new LuottamustoimetViewModel(Asetukset, KiltaAuthenticationManager);
            BindingContext = viewModel;
            // Copied once rather than bound, so a later change to viewModel.Title does not reach
            // the page title.
            Title = viewModel.Title;
            BackgroundColor = Asetukset.Tyyli.KorttinakymanTaustavari;

            var lblVirhe = new Label { Margin = new Thickness(10, 25, 10, 10), HorizontalTextAlignment = TextAlignment.Center };
            lblVirhe.SetBinding(Label.TextProperty, nameof(LuottamustoimetViewModel.Virheviesti));
            lblVirhe.SetBinding(IsVisibleProperty, nameof(LuottamustoimetViewModel.IsError));

            var lstLuottamustoimet = new StackLayoutList { Spacing = 6, ItemTemplate = new DataTemplate(LuoRivi) };
            // Bound rather than assigned, so the list follows the view model if it replaces its
            // collection.
            lstLuottamustoimet.SetBinding(StackLayoutList.ItemsSourceProperty, nameof(LuottamustoimetViewModel.Luottamustoimet));

            var activityIndicator = new ActivityIndicator { VerticalOptions = LayoutOptions.Center, Color = Asetukset.Tyyli.ActivityIndicatorVari };
            // Resolved against the view model as BindingContext, so the indicator shows while the
            // view model reports busy.
            activityIndicator.SetBinding(ActivityIndicator.IsRunningProperty, nameof(IsBusy));
            activityIndicator.SetBinding(IsVisibleProperty, nameof(IsBusy));

            Content = new Grid
            {
                Children =
                {
                    new ScrollView { Content = new StackLayout { Padding = new Thickness(6), Children = { lblVirhe, lstLuottamustoimet } } },
                    activityIndicator
                }
            };
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();

            // DataLoaded stops a reload after success, and IsBusy stops a second load if the page
            // reappears while the first is still awaited. With && short-circuiting,
            // CheckAuthentication is only called when a load would actually follow.
            if (!viewModel.DataLoaded && !viewModel.IsBusy && CheckAuthentication())
            {
                await viewModel.HaeLuottamustoimet();
            }
        }

        /// <summary>
        /// Luottamustoimen kortti.
        /// </summary>
        private View LuoRivi()
        {
            var tekstit = Asetukset.Tekstit;

            var lblTehtava = new Label { Style = Styles.BoldBasicTextStyle };
            lblTehtava.SetBinding(Label.TextProperty, nameof(Luottamustoimi.Tehtava));
            var lblHenkilo = new Label { Style = Styles.SmallListHeaderStyle };
            lblHenkilo.SetBinding(Label.TextProperty, nameof(Luottamustoimi.HenkilonNimi));
            var lblOrganisaatio = new Label { Style = Styles.BoldBasicTextStyle };
            lblOrganisaatio.SetBinding(Label.TextProperty, nameof(Luottamustoimi.OrganisaatioNimi));
            var lblAlkupvm = new Label { Style = Styles.SmallListHeaderStyle };
            // Formats the start date as day.month.year without leading zeros on day or month.
            lblAlkupvm.SetBinding(Label.TextProperty, nameof(Luottamustoimi.Alkupvm), stringFormat: "{0:d.M.yyyy}");

            // Three icon rows: the task with the person's name beneath it, the organisation, and
            // the start date.
            var sisalto = new StackLayout
            {
                Spacing = 2,
                Children =
                {
                    Rivi(tekstit.IconLuottamustoimetTehtava, lblTehtava, lblHenkilo),
                    Rivi(tekstit.IconLuottamustoimetOrganisaatio, lblOrganisaatio),
                    Rivi(tekstit.IconLuottamustoimetAlkupvm, lblAlkupvm),
                }
            };
            return new Grid { Style = Styles.CardOuterStyle, Children = { new StackLayout { Style = Styles.CardMainStyle, Children = { sisalto } } } };
        }

        /// <summary>
        /// Two columns at 16* and 84*, so the icon gets 16% of the width and the content 84%. The
        /// views passed in stack vertically in column 1. The icon aligns to Start so it stays level
        /// with the first line when the text wraps.
        /// </summary>
        private Grid Rivi(string ikoni, params View[] sisalto)
        {
            var icon = new CustomLabel
            {
                Text = ikoni,
                TextColor = Asetukset.Tyyli.IkoniVari,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Start,
                Style = (Style)Application.Current.Resources["BasicIcon"]
            };
            var stack = new StackLayout { Spacing = 1 };
            foreach (var view in sisalto)
            {
                stack.Children.Add(view);
            }
            // The icon is left in the default column 0.
            Grid.SetColumn(stack, 1);
            return new Grid
            {
                ColumnDefinitions = { new ColumnDefinition { Width = new GridLength(16, GridUnitType.Star) }, new ColumnDefinition { Width = new GridLength(84, GridUnitType.Star) } },
                Children = { icon, stack }
            };
        }
    }
}
