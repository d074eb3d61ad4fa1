/*
 * Builds a membership-fee calculator page in code and binds every control by property name to a
 * single view model that serves as the page's binding context. The user enters salary information
 * and a date range. The calculate handler validates the input in a fixed order and then asks the
 * view model to compute the fee. Payment details can be copied to the clipboard, and the pay
 * button fetches payment content and opens a payment web view for the configured provider. The
 * view model must be the binding context before InitializeComponent runs, and validators are
 * created only after the controls exist.
 */
using System;
using KiltaMobiili.AppComponents;
using KiltaMobiili.AppComponents.Validation;
using KiltaMobiili.BasePages;
using KiltaMobiili.CustomControls;
using KiltaMobiili.Language;
using KiltaMobiili.ViewModels.Jasenmaksut;
using KiltaMobiili.Views.Converters;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace KiltaMobiili.Views.Jasenmaksut
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Jasenmaksulaskuri : BaseContentPage
    {
        /// <summary>
        /// Created once in the constructor and used as the BindingContext, so every SetBinding path
        /// in InitializeComponent resolves against it.
        /// </summary>
        private readonly JasenmaksulaskuriViewModel _viewModel;
        /// <summary>
        /// Holds the single required-field validator registered in LuoValidaattorit, which
        /// btnLaske_Clicked checks first.
        /// </summary>
        private readonly ValidationManager _validationManager = new ValidationManager();
        private CustomEntry txtPalkkatieto;
        private CustomDatePicker dtpAlkupvm;
        private CustomDatePicker dtpLoppupvm;
        private Label lblVirheHaussa;
        private Button btnLaske;
        private Button btnMaksa;
        private StackLayout TietojenHaku;
        private StackLayout Maksutiedot;
        private StackLayout mainLayout;
        private Grid activityOverlay;
        private ActivityIndicator activityIndicator;

        public Jasenmaksulaskuri()
        {
            // Network availability is read once here, so the view model keeps the connection state
            // from when the page was built.
            _viewModel = new JasenmaksulaskuriViewModel(
                this.KiltaAuthenticationManager,
                NetworkHelper.IsConnectionAvailable());
            BindingContext = _viewModel;
            InitializeComponent();
            // Must follow InitializeComponent, because the validator takes txtPalkkatieto, which
            // is null until InitializeComponent creates it.
            AlustaSivu();
        }

        private void AlustaSivu()
        {
            LuoValidaattorit();
        }


        private void LuoValidaattorit()
        {
            _validationManager.AddFieldValidator(ValidatorBuilder
                .GetRequiredEntryValidator(txtPalkkatieto, LanguageManager.Messages.Palkkatieto, true, "{0} on pakollinen tieto."));
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Loads data only on the first appearance that finds DataLoaded false, so returning to
            // the page does not reload.
            if(!_viewModel.DataLoaded)
            {
                _viewModel.LoadData();
            }
        }

        private async void btnLaske_Clicked(object sender, EventArgs e)
        {
            // Checks run in order: required salary, same year, then start not after end. The first
            // failing check shows its message and stops.
            if (!_validationManager.Validate())
            {
                lblVirheHaussa.IsVisible = true;
                lblVirheHaussa.Text = LanguageManager.Messages.VirheAnnaPalkkatieto;
                return;
            }

            var startYear = dtpAlkupvm.Date.Year;
            var endYear = dtpLoppupvm.Date.Year;

            // Tarkistetaan, että aikaväli on samalta vuodelta
            if (startYear != endYear)
            {
                lblVirheHaussa.IsVisible = true;
                lblVirheHaussa.Text = LanguageManager.Messages.VirheAikavaliSamanaVuonna;
                return;
            }

            // Reached only when both dates are in the same year. For example, 10.5 to 1.3 of that
            // year is rejected.
            if (dtpAlkupvm.Date > dtpLoppupvm.Date)
            {
                lblVirheHaussa.IsVisible = true;
                lblVirheHaussa.Text = LanguageManager.Messages.VirheAlkuJaLoppuPvmArvoissa;
                return;
            }

            // The salary is passed as raw entry text, and the view model does the parsing and
            // calculation.
            var calculationSucceeded = await _viewModel.CalculateMembershipFee(
                txtPalkkatieto.Text, 
                dtpAlkupvm.Date, 
                dtpLoppupvm.Date);

            if (!calculationSucceeded)
            {
                lblVirheHaussa.IsVisible = true;
                // A failed calculation is reported as a missing price list for the end date's
                // year. The year check above makes this the same as the start year.
                lblVirheHaussa.Text = string.Format(LanguageManager.Messages.VirheEiHinnastoa, 
                    dtpLoppupvm.Date.Year.ToString());
                return;
            }

            // The error label is hidden only after a successful calculation, so an earlier message
            // stays visible until then.
            lblVirheHaussa.IsVisible = false;
        }

        public async void MaksuviiteTapped(object sender, System.EventArgs ea)
        {
            // Each of the four copy handlers follows this pattern: copy one view-model value, then
            // show a confirmation alert with an empty title.
            var clipboardService = DependencyService.Get<IClipboardService>();
            clipboardService.CopyToClipboard(_viewModel.Maksuviite);
            await this.DisplayAlert("", LanguageManager.Messages.KopioituLeikepoydalle, LanguageManager.Labels.Ok);
        }

        public async void VirtuaaliviivakoodiTapped(object sender, System.EventArgs ea)
        {
            var clipboardService = DependencyService.Get<IClipboardService>();
            clipboardService.CopyToClipboard(_viewModel.Virtuaaliviivakoodi);
            await this.DisplayAlert("", LanguageManager.Messages.KopioituLeikepoydalle, LanguageManager.Labels.Ok);
        }

        public async void TilinumeroTapped(object sender, System.EventArgs ea)
        {
            var clipboardService = DependencyService.Get<IClipboardService>();
            clipboardService.CopyToClipboard(_viewModel.Tilinumero);
            await this.DisplayAlert("", LanguageManager.Messages.KopioituLeikepoydalle, LanguageManager.Labels.Ok);
        }

        public async void SummaTapped(object sender, System.EventArgs ea)
        {
            var clipboardService = DependencyService.Get<IClipboardService>();
            clipboardService.CopyToClipboard(_viewModel.Jasenmaksu);
            await this.DisplayAlert("", LanguageManager.Messages.KopioituLeikepoydalle, LanguageManager.Labels.Ok);

        }

        public async void MaksaTapped(object sender, System.EventArgs ea)
        {
            // IsBusy drives the overlay and activity indicator through their bindings, covering
            // the page while payment content is fetched.
            _viewModel.IsBusy = true;

            var paymentContentResponse = await _viewModel.GetPaymentContent();

            if (paymentContentResponse.StatusOk)
            {
                // Paytrail and Nordea Connect pass the result as the third constructor argument
                // with null second, while Checkout passes it as the second. Any other provider
                // navigates nowhere.
                if (Asetukset.Maksupalveluntarjoaja == PaymentProvider.paytrail)
                {
                    await Navigation.PushAsync(
                        new PaymentWebView(Asetukset.Tekstit.PaytrailPageHeader, null, paymentContentResponse.Result));
                }
                else if (Asetukset.Maksupalveluntarjoaja == PaymentProvider.checkout)
                {
                    await Navigation.PushAsync(
                        new PaymentWebView(Asetukset.Tekstit.CheckoutPageHeader, paymentContentResponse.Result));
                }
                else if (Asetukset.Maksupalveluntarjoaja == PaymentProvider.nordeaConnect)
                {
                    await Navigation.PushAsync(
                        new PaymentWebView(Asetukset.Tekstit.NordeaConnectPageHeader, null, paymentContentResponse.Result));
                }
            }
            else
            {
                KiltaNotificator.DisplayError(paymentContentResponse.HttpStatusCode);
            }

            // Cleared after both the navigation and the error branch, so the overlay hides once
            // the pushed page has been awaited or the error is shown.
            _viewModel.IsBusy = false;
        }

        /// <summary>
        /// Builds the whole visual tree in code. The calculator and the main layout show only when
        /// NaytaLaskuri is true, and the unavailable notice follows FeesNotAvailable. The root Grid
        /// places all four children in its single cell, and later children draw on top, so the
        /// overlay and indicator cover the content while busy.
        /// </summary>
        private void InitializeComponent()
        {
            var nullToVisibilityConverter = new NullToVisibilityConverter();
            Resources = new ResourceDictionary();
            Resources.Add("InvertBooleanConverter", new InvertBooleanConverter());
            Resources.Add("CurrencyFormatConverter", new CurrencyFormatConverter());
            Resources.Add("NullToVisibilityConverter", nullToVisibilityConverter);

            Title = Kaanna("Messages.Jasenmaksulaskuri");

            var eiSaatavilla = new Label
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Text = Kaanna("Messages.JasenmaksuHinnastonTietojaEiSaatavilla")
            };
            eiSaatavilla.SetBinding(VisualElement.IsVisibleProperty, "FeesNotAvailable");

            var selite = new Label();
            selite.SetBinding(Label.TextProperty, "Selite");
            var selite2 = new Label();
            selite2.SetBinding(Label.TextProperty, "Selite2");
            var selite3 = new Label();
            selite3.SetBinding(VisualElement.IsVisibleProperty, new Binding("Selite3", converter: nullToVisibilityConverter));
            selite3.SetBinding(Label.TextProperty, "Selite3");
            var selitteet = new StackLayout
            {
                Padding = new Thickness(6, 0),
                Children = { selite, selite2, selite3 }
            };

            var palkkatietoOtsikko = new Label { Text = Kaanna("Messages.Palkkatieto") };

            txtPalkkatieto = new CustomEntry
            {
                FontSize = 17,
                HeightRequest = 40,
                Keyboard = Keyboard.Numeric,
                TextColor = Color.Black,
                WidthRequest = 100
            };
            txtPalkkatieto.SetBinding(VisualElement.BackgroundColorProperty, "Asetukset.Tyyli.SyottokenttaTaustavari");
            txtPalkkatieto.SetBinding(CustomEntry.BorderColorProperty, "Asetukset.Tyyli.SyottokenttaTaustavari");
            txtPalkkatieto.SetValue(CustomEntry.BorderWidthProperty, 2);

            var aikavali = new Grid
            {
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = new GridLength(47, GridUnitType.Star) },
                    new ColumnDefinition { Width = new GridLength(6, GridUnitType.Star) },
                    new ColumnDefinition { Width = new GridLength(47, GridUnitType.Star) }
                },
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto }
                }
            };
            aikavali.Children.Add(new Label { Padding = new Thickness(0, 10, 0, 0), Text = Kaanna("Messages.AikavaliAlkaa") }, 0, 0);
            aikavali.Children.Add(new Label { Padding = new Thickness(0, 10, 0, 0), Text = Kaanna("Messages.AikavaliLoppuu") }, 2, 0);
            dtpAlkupvm = LuoPaivamaaravalitsin();
            aikavali.Children.Add(dtpAlkupvm, 0, 1);
            aikavali.Children.Add(new Label { FontSize = 26, HorizontalTextAlignment = TextAlignment.Center, Text = "-" }, 1, 1);
            dtpLoppupvm = LuoPaivamaaravalitsin();
            aikavali.Children.Add(dtpLoppupvm, 2, 1);

            lblVirheHaussa = new Label { IsVisible = false, TextColor = Color.Red };

            btnLaske = new Button
            {
                Margin = new Thickness(0, 10, 0, 0),
                Text = Kaanna("Messages.Laske")
            };
            btnLaske.Clicked += btnLaske_Clicked;

            TietojenHaku = new StackLayout
            {
                Padding = new Thickness(12),
                BackgroundColor = Color.White,
                Children = { palkkatietoOtsikko, txtPalkkatieto, aikavali, lblVirheHaussa, btnLaske }
            };
            TietojenHaku.SetBinding(VisualElement.IsVisibleProperty, "NaytaLaskuri");

            var hakuKortti = new StackLayout
            {
                Margin = new Thickness(0, 10, 0, 0),
                Padding = new Thickness(1),
                Children = { TietojenHaku }
            };
            hakuKortti.SetBinding(VisualElement.BackgroundColorProperty, "Asetukset.Tyyli.KorttinakymanTaustavari");

            var suuruusOtsikko = new Label { Text = Kaanna("Messages.JasenmaksusiSuuruus") };
            var jasenmaksunSuuruus = new Label
            {
                FontAttributes = FontAttributes.Bold,
                FontSize = 30,
                HorizontalTextAlignment = TextAlignment.Center,
                Style = LuoEiKaytossaTyyli(typeof(Label), Label.TextColorProperty)
            };
            jasenmaksunSuuruus.SetBinding(VisualElement.IsEnabledProperty, "NaytaMaksutiedot");
            jasenmaksunSuuruus.SetBinding(Label.TextProperty, new Binding("Jasenmaksu", stringFormat: "{0} €"));

            btnMaksa = new Button
            {
                Text = Kaanna("Messages.MaksaJasenmaksu"),
                Style = LuoEiKaytossaTyyli(typeof(Button), VisualElement.BackgroundColorProperty)
            };
            // Sovelluksen painiketyyli antaa tekstille värin, jota ei-käytössä-tila himmentää.
            btnMaksa.Style.BasedOn = (Style)Application.Current.Resources["OrderButton"];
            btnMaksa.Clicked += MaksaTapped;
            btnMaksa.SetBinding(VisualElement.IsEnabledProperty, "NaytaMaksunappi");

            Maksutiedot = new StackLayout
            {
                Margin = new Thickness(0, 4),
                Padding = new Thickness(1),
                Children =
                {
                    new StackLayout
                    {
                        Padding = new Thickness(12, 16, 12, 24),
                        BackgroundColor = Color.White,
                        Children =
                        {
                            new StackLayout { Children = { suuruusOtsikko, jasenmaksunSuuruus, btnMaksa } }
                        }
                    }
                }
            };
            Maksutiedot.SetBinding(VisualElement.BackgroundColorProperty, "Asetukset.Tyyli.KorttinakymanTaustavari");

            var maksutiedotSisalto = new StackLayout
            {
                Padding = new Thickness(12, 16, 12, 24),
                BackgroundColor = Color.White,
                Children =
                {
                    new Label { Text = Kaanna("Messages.Maksutiedot") },
                    new StackLayout
                    {
                        Children = { LuoKopiointirivi("Messages.Jasenmaksusi", new Binding("Jasenmaksu", stringFormat: "{0} €"), SummaTapped) }
                    },
                    LuoKopiointirivi("Messages.Maksuviite", new Binding("Maksuviite"), MaksuviiteTapped),
                    LuoKopiointirivi("Messages.Tilinumero", new Binding("Tilinumero"), TilinumeroTapped),
                    LuoKopiointirivi("Messages.Virtuaaliviivakoodi", new Binding("Virtuaaliviivakoodi"), VirtuaaliviivakoodiTapped)
                }
            };
            var maksutiedotKortti = new StackLayout
            {
                Padding = new Thickness(1),
                Children = { maksutiedotSisalto }
            };
            maksutiedotKortti.SetBinding(VisualElement.BackgroundColorProperty, "Asetukset.Tyyli.KorttinakymanTaustavari");

            mainLayout = new StackLayout
            {
                Padding = new Thickness(10, 16),
                BackgroundColor = Color.White,
                Style = (Style)Application.Current.Resources["MainLayout"],
                Children = { selitteet, hakuKortti, Maksutiedot, maksutiedotKortti }
            };
            mainLayout.SetBinding(VisualElement.IsVisibleProperty, "NaytaLaskuri");

            activityOverlay = new Grid
            {
                BackgroundColor = new Color(0, 0, 0, 0.6),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            activityOverlay.SetBinding(VisualElement.IsVisibleProperty, "IsBusy");

            activityIndicator = new ActivityIndicator
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Color = Color.White
            };
            activityIndicator.SetBinding(ActivityIndicator.IsRunningProperty, "IsBusy");
            activityIndicator.SetBinding(VisualElement.IsVisibleProperty, "IsBusy");

            Content = new Grid
            {
                Children =
                {
                    eiSaatavilla,
                    new ScrollView { Content = mainLayout },
                    activityOverlay,
                    activityIndicator
                }
            };
        }

        private static string Kaanna(string avain)
        {
            // Resolves a translation key through TranslateExtension directly, passing a null
            // service provider, and casts the result to string.
            return (string)((IMarkupExtension)new TranslateExtension { Value = avain }).ProvideValue(null);
        }

        internal static CustomDatePicker LuoPaivamaaravalitsin()
        {
            // Background and border colour are bound to the same style value with a border width
            // of 2 and black text, matching the salary entry's look.
            var valitsin = new CustomDatePicker();
            valitsin.SetBinding(VisualElement.BackgroundColorProperty, "Asetukset.Tyyli.SyottokenttaTaustavari");
            valitsin.SetBinding(CustomDatePicker.BorderColorProperty, "Asetukset.Tyyli.SyottokenttaTaustavari");
            valitsin.SetValue(CustomDatePicker.BorderWidthProperty, 2);
            valitsin.SetValue(CustomDatePicker.TextColorProperty, Color.Black);
            return valitsin;
        }

        private static Style LuoEiKaytossaTyyli(Type kohde, params BindableProperty[] harmaaksi)
        {
            // When the target's IsEnabled becomes false, the trigger sets each listed property to
            // LightGray. For example, btnMaksa passes BackgroundColorProperty, so a disabled pay
            // button gets a light grey background.
            var trigger = new Trigger(kohde)
            {
                Property = VisualElement.IsEnabledProperty,
                Value = false
            };
            foreach (var ominaisuus in harmaaksi)
            {
                trigger.Setters.Add(new Setter { Property = ominaisuus, Value = Color.LightGray });
            }
            var tyyli = new Style(kohde);
            tyyli.Triggers.Add(trigger);
            return tyyli;
        }

        private static StackLayout LuoKopiointirivi(string otsikkoAvain, BindingBase arvo, EventHandler kopioi)
        {
            // Each row shows a header and its bound value stacked on the left, with a copy button
            // pushed to the right by EndAndExpand.
            var otsikko = new Label
            {
                FontAttributes = FontAttributes.Bold,
                Style = (Style)Application.Current.Resources["SmallListHeader"],
                Text = Kaanna(otsikkoAvain),
                TextColor = Color.Black
            };

            var arvoLabel = new Label
            {
                Style = LuoEiKaytossaTyyli(typeof(Label), Label.TextColorProperty)
            };
            // The value label and copy button are both enabled by NaytaMaksutiedot, so every row
            // greys out together until payment details exist.
            arvoLabel.SetBinding(VisualElement.IsEnabledProperty, "NaytaMaksutiedot");
            arvoLabel.SetBinding(Label.TextProperty, arvo);

            var kopioiNappi = new Button
            {
                Margin = new Thickness(0, 5, 0, 0),
                Padding = new Thickness(12, 8),
                BackgroundColor = Color.Transparent,
                BorderWidth = 1,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                Text = Kaanna("Labels.IconKopioi"),
                VerticalOptions = LayoutOptions.Center,
                FontFamily = "FontAwesome",
                Style = LuoEiKaytossaTyyli(typeof(Button), Button.TextColorProperty, Button.BorderColorProperty)
            };
            // Border and text take the icon colour from the style settings, and the disabled-state
            // trigger overrides both with LightGray while the button is disabled.
            kopioiNappi.SetBinding(Button.BorderColorProperty, "Asetukset.Tyyli.IkoniVari");
            kopioiNappi.SetBinding(VisualElement.IsEnabledProperty, "NaytaMaksutiedot");
            kopioiNappi.SetBinding(Button.TextColorProperty, "Asetukset.Tyyli.IkoniVari");
            kopioiNappi.Clicked += kopioi;

            return new StackLayout
            {
                Margin = new Thickness(0, 10, 0, 0),
                Orientation = StackOrientation.Horizontal,
                Children =
                {
                    new StackLayout { Children = { otsikko, arvoLabel } },
                    kopioiNappi
                }
            };
        }
    }
}
