/*
 * Form for applying for a membership-fee exemption. The view model is built with the
 * authentication manager and the connectivity at construction, and it serves as the
 * BindingContext. It supplies the reason list and drives IsBusy, which shows a dimming overlay and
 * an indicator. OnAppearing loads its data until DataLoaded is set. Sending checks the chosen
 * reason and the date order locally, puts a Jasenmaksuvapautus on the view model and saves it; it
 * then either confirms and closes the page or reports an error and keeps the form.
 */
using System;
using KiltaMobiili.AppComponents;
using KiltaMobiili.BasePages;
using KiltaMobiili.BLL;
using KiltaMobiili.CustomControls;
using KiltaMobiili.Language;
using KiltaMobiili.ViewModels.Jasenmaksut;
using Xamarin.Forms;

namespace KiltaMobiili.Views.Jasenmaksut
{
    /// <summary>
    /// Jäsenmaksuvapautuksen hakeminen: vapautuksen syy ja aikaväli, ilmoitus tallennetaan palvelimelle.
    /// </summary>
    public class Jasenmaksuvapautukset : BaseContentPage
    {
        private readonly JasenmaksuvapautuksetViewModel _viewModel;
        private readonly Picker pickerSyy;
        private readonly CustomDatePicker dtpAlkupvm;
        private readonly CustomDatePicker dtpLoppupvm;
        private readonly Label lblVirhe;
        private readonly Button btnLaheta;
        private readonly Grid activityOverlay;
        private readonly ActivityIndicator activityIndicator;

        public Jasenmaksuvapautukset()
        {
            // Connectivity is sampled once, when the page is created, and handed over as a value.
            _viewModel = new JasenmaksuvapautuksetViewModel(KiltaAuthenticationManager, NetworkHelper.IsConnectionAvailable());
            BindingContext = _viewModel;
            Title = LanguageManager.Labels.HaeMaksuvapautusta;

            var selite = new Label { Text = LanguageManager.Messages.MaksuvapautusSelite };

            pickerSyy = new Picker
            {
                Title = LanguageManager.Labels.VapautusTyyppi,
                ItemDisplayBinding = new Binding("Syy")
            };
            // String paths resolve on the view model, and each item's Syy is what the picker
            // displays.
            pickerSyy.SetBinding(Picker.ItemsSourceProperty, "JasenmaksuvapautuksenSyyt");

            dtpAlkupvm = Jasenmaksulaskuri.LuoPaivamaaravalitsin();
            dtpLoppupvm = Jasenmaksulaskuri.LuoPaivamaaravalitsin();

            lblVirhe = new Label { IsVisible = false, TextColor = Color.Red };

            btnLaheta = new Button
            {
                Margin = new Thickness(0, 10, 0, 0),
                Text = LanguageManager.Labels.LahetaTiedot
            };
            btnLaheta.Clicked += Laheta_Clicked;

            var lomake = new StackLayout
            {
                Padding = new Thickness(12),
                BackgroundColor = Color.White,
                Children =
                {
                    selite,
                    new Label { Padding = new Thickness(0, 10, 0, 0), Text = LanguageManager.Labels.VapautusTyyppi },
                    pickerSyy,
                    new Label { Padding = new Thickness(0, 10, 0, 0), Text = LanguageManager.Messages.Alkupvm },
                    dtpAlkupvm,
                    new Label { Padding = new Thickness(0, 10, 0, 0), Text = LanguageManager.Messages.Loppupvm },
                    dtpLoppupvm,
                    lblVirhe,
                    btnLaheta
                }
            };

            activityOverlay = new Grid
            {
                BackgroundColor = new Color(0, 0, 0, 0.6),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            activityOverlay.SetBinding(VisualElement.IsVisibleProperty, "IsBusy");

            activityIndicator = new ActivityIndicator { VerticalOptions = LayoutOptions.Center };
            activityIndicator.SetBinding(ActivityIndicator.IsRunningProperty, "IsBusy");
            activityIndicator.SetBinding(VisualElement.IsVisibleProperty, "IsBusy");
            // Even the colour comes from the view model, through the path
            // Asetukset.Tyyli.ActivityIndicatorVari.
            activityIndicator.SetBinding(ActivityIndicator.ColorProperty, "Asetukset.Tyyli.ActivityIndicatorVari");

            // The three children share one cell. The overlay comes after the scroll view, so it
            // covers and dims the form while busy, and the indicator sits on top.
            Content = new Grid
            {
                Children =
                {
                    new ScrollView { Content = new StackLayout { Padding = new Thickness(10, 16), Children = { lomake } } },
                    activityOverlay,
                    activityIndicator
                }
            };
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // LoadData runs only while DataLoaded is false and is not awaited, so the page appears
            // before the data arrives.
            if (!_viewModel.DataLoaded)
            {
                _viewModel.LoadData();
            }
        }

        private async void Laheta_Clicked(object sender, EventArgs e)
        {
            // The pattern test fails both when nothing is selected and for any item that is not a
            // JasenmaksuvapautuksenSyy.
            if (!(pickerSyy.SelectedItem is JasenmaksuvapautuksenSyy syy))
            {
                NaytaVirhe(LanguageManager.Labels.VapautuksenSyytaEiOleValittu);
                return;
            }

            // Only a start date later than the end date is rejected; the same date for both
            // passes.
            if (dtpAlkupvm.Date > dtpLoppupvm.Date)
            {
                NaytaVirhe(LanguageManager.Labels.VirheVapautuksenAlkuJaLoppuPvmArvoissa);
                return;
            }

            // An earlier error is cleared only once both checks have passed.
            lblVirhe.IsVisible = false;
            _viewModel.Jasenmaksuvapautus = new Jasenmaksuvapautus
            {
                SyyId = syy.Id,
                TahoId = KiltaAuthenticationManager.UserData.TahoId,
                Alkupvm = dtpAlkupvm.Date,
                Loppupvm = dtpLoppupvm.Date
            };

            // The save takes no argument, so the request is placed on the view model before it is
            // called.
            if (await _viewModel.SaveJasenmaksuvapautus())
            {
                await DisplayAlert("", LanguageManager.Labels.TiedotLahetetty, LanguageManager.Labels.Ok);
                // The page closes only after the user has dismissed the confirmation.
                await Navigation.PopAsync();
            }
            else
            {
                // On failure the form keeps its values, so sending can be tried again.
                KiltaNotificator.DisplayError(null);
            }
        }

        private void NaytaVirhe(string viesti)
        {
            lblVirhe.Text = viesti;
            lblVirhe.IsVisible = true;
        }
    }
}
