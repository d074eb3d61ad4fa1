/*
 * Lists the member's own details from KiltaAuthenticationManager.UserData through a
 * JasentiedotViewModel. On every authenticated appearance, a new view model replaces the
 * BindingContext, the Muokkaa toolbar item is re-evaluated, and LataaTiedot is awaited, with an
 * exception turning the list into a single TietojaEiSaatavilla row. Editing goes from the toolbar
 * item to the view model's Muokkaa, and from there to the action built in GetJasentiedotViewModel,
 * which a subclass can override.
 */
using System;
using KiltaMobiili.BasePages;
using KiltaMobiili.CustomControls;
using KiltaMobiili.Language;
using KiltaMobiili.ViewModels;
using Xamarin.Forms;

namespace KiltaMobiili.Views
{
    /// <summary>
    /// Jäsenen omat tiedot listana. Kun muokkaus on käytössä, työkalupalkin Muokkaa avaa
    /// muokkaussivun; rivit muodostetaan uudelleen aina sivun tullessa näkyviin, joten tallennettu
    /// muutos näkyy heti.
    /// </summary>
    public class OmatTiedot : BaseContentPage
    {
        private readonly StackLayoutList lstJasentiedot;
        private readonly ToolbarItem tbiMuokkaa;
        /// <summary>
        /// Not readonly, because each appearance replaces it; it stays null until the first
        /// authenticated appearance.
        /// </summary>
        private JasentiedotViewModel viewModel;

        public OmatTiedot(TahoViewModel viewModel)
        {
            TahoViewModel = viewModel;
            Title = Asetukset.Tekstit.OmatTiedotOtsikkoTeksti;
            // A null or empty setting leaves IconImageSource unset.
            if (!string.IsNullOrEmpty(Asetukset.TabKuvakeUser))
            {
                IconImageSource = Asetukset.TabKuvakeUser;
            }
            BackgroundColor = Asetukset.Tyyli.OmatTiedotTaustaVari;

            lstJasentiedot = new StackLayoutList { Spacing = 0, ItemTemplate = new DataTemplate(LuoRivi) };
            // Resolves against the view model once OnAppearing sets it as BindingContext.
            lstJasentiedot.SetBinding(StackLayoutList.ItemsSourceProperty, nameof(JasentiedotViewModel.Jasentiedot));

            var activityIndicator = new ActivityIndicator { VerticalOptions = LayoutOptions.Center, Color = Asetukset.Tyyli.ActivityIndicatorVari };
            activityIndicator.SetBinding(ActivityIndicator.IsRunningProperty, nameof(IsBusy));
            activityIndicator.SetBinding(IsVisibleProperty, nameof(IsBusy));

            tbiMuokkaa = new ToolbarItem { Text = LanguageManager.Labels.Muokkaa };
            // The null-conditional makes a click before the first view model exists do nothing.
            tbiMuokkaa.Clicked += (s, e) => this.viewModel?.Muokkaa();

            Content = new Grid
            {
                Children =
                {
                    new ScrollView { Content = new StackLayout { Style = (Style)Application.Current.Resources["MainLayout"], Children = { lstJasentiedot } } },
                    activityIndicator
                }
            };
        }

        /// <summary>
        /// Sivun jäsen (annetaan muokkaussivulle).
        /// </summary>
        protected TahoViewModel TahoViewModel { get; }

        /// <summary>
        /// Rivien näkymämalli; muokkaus on mukana, kun asetus sallii sen.
        /// </summary>
        protected virtual JasentiedotViewModel GetJasentiedotViewModel()
        {
            // With editing off, the action stays null, so the view model gets no way to open the
            // edit page.
            Action muokkaa = null;
            if (Asetukset.JasentietojenMuokkausKaytossa)
            {
                // The edit page comes from PageManager and receives TahoViewModel, so it works on
                // this page's member.
                muokkaa = () => Navigation.PushAsync(Asetukset.PageManager.GetMemberInfoEditPage(TahoViewModel));
            }
            return new JasentiedotViewModel(KiltaAuthenticationManager.UserData, muokkaa);
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();

            if (!CheckAuthentication())
            {
                return;
            }

            // Built again on each appearance, so the rows come from the current user data.
            viewModel = GetJasentiedotViewModel();
            // Replacing the BindingContext rebinds the list and the indicator to the new view
            // model.
            BindingContext = viewModel;

            // Removing first means the item is never added twice; removing an item that is not
            // present just returns false.
            ToolbarItems.Remove(tbiMuokkaa);
            // Both the setting and the view model must allow editing for the item to appear.
            if (Asetukset.JasentietojenMuokkausKaytossa && viewModel.MuokkausKaytossa)
            {
                ToolbarItems.Add(tbiMuokkaa);
            }

            try
            {
                await viewModel.LataaTiedot();
            }
            catch (Exception)
            {
                // IsBusy is reset in case the failure left it set. The rows are then replaced with
                // one entry that has only a title.
                viewModel.IsBusy = false;
                viewModel.Jasentiedot = new System.Collections.ObjectModel.ObservableCollection<GenericListItem>
                {
                    new GenericListItem { Title = LanguageManager.Messages.TietojaEiSaatavilla }
                };
            }
        }

        /// <summary>
        /// Rivi: ikoni, otsikko ja arvo; rivin napautus ajaa sen OnClick-käsittelijän.
        /// </summary>
        private View LuoRivi()
        {
            // The icon spans both rows, so the title and the value stack beside a single icon.
            var icon = new CustomLabel { HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Start, Style = (Style)Application.Current.Resources["BasicIcon"] };
            icon.SetBinding(Label.TextProperty, nameof(GenericListItem.Icon));
            icon.TextColor = Asetukset.Tyyli.IkoniVariOmatTiedot;
            Grid.SetRowSpan(icon, 2);

            var lblOtsikko = new Label { Style = Styles.SmallListHeaderStyle };
            lblOtsikko.SetBinding(Label.TextProperty, nameof(GenericListItem.Title));
            Grid.SetColumn(lblOtsikko, 1);

            var lblArvo = new Label { Style = Styles.BoldBasicTextStyle };
            lblArvo.SetBinding(Label.TextProperty, nameof(GenericListItem.Description));
            Grid.SetColumn(lblArvo, 1);
            Grid.SetRow(lblArvo, 1);

            var rivi = new Grid
            {
                Padding = new Thickness(0, 8),
                RowSpacing = 1,
                ColumnDefinitions = { new ColumnDefinition { Width = new GridLength(16, GridUnitType.Star) }, new ColumnDefinition { Width = new GridLength(84, GridUnitType.Star) } },
                RowDefinitions = { new RowDefinition { Height = GridLength.Auto }, new RowDefinition { Height = GridLength.Auto } },
                Children = { icon, lblOtsikko, lblArvo }
            };

            // The item's own style (e.g. a link) and tap handler.
            rivi.BindingContextChanged += (s, e) =>
            {
                // Runs whenever a row receives its item. A context of any other type is ignored,
                // and the value keeps its bold default style unless the item supplies
                // DescriptionStyle.
                if (rivi.BindingContext is GenericListItem item)
                {
                    if (item.DescriptionStyle != null)
                    {
                        lblArvo.Style = item.DescriptionStyle;
                    }
                    if (item.OnClick != null)
                    {
                        // One recognizer is added for each such context change; it forwards the
                        // sender and arguments to the item's OnClick.
                        var tap = new TapGestureRecognizer();
                        tap.Tapped += (ts, te) => item.OnClick(ts, te);
                        rivi.GestureRecognizers.Add(tap);
                    }
                }
            };
            return rivi;
        }
    }
}
