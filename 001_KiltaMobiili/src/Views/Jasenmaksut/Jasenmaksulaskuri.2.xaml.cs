using KiltaMobiili.BasePages;
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using KiltaMobiili.BLL;
using KiltaMobiili.DAL.Tables;
using KiltaMobiili.Views.Tiedotteet;
using Xamarin.Essentials;
using KiltaMobiili.Views.MenuPages;
using KiltaMobiili.CustomControls;
using KiltaMobiili.Language;
using KiltaMobiili.Views.Converters;

namespace KiltaMobiili.Views.Jasenmaksut
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Jasenmaksulaskuri : BaseContentPage
    {
        //Constructor
        public Jasenmaksulaskuri()
        {
            //Exceptionhandler
            TheApp.GlobalVariables.CurrentPage = this.GetType().Name;
            HandleErrors();

            InitializeComponent();

            txtPalkkatieto.Focused += TxtPalkkatieto_Focused;
            txtPalkkatieto.Unfocused += TxtPalkkatieto_Unfocused;
        }

        bool needToConfirmDate = false;
        private void TxtPalkkatieto_Unfocused(object sender, FocusEventArgs e)
        {
            if (needToConfirmDate)
            {
                EvdanorTyoaikaSelected(sender, null);
                needToConfirmDate = false;
            }
        }

        private void TxtPalkkatieto_Focused(object sender, FocusEventArgs e)
        {
            if(txtPalkkatieto.IsCursorAtEnd && !string.IsNullOrEmpty(txtPalkkatieto.Text) && string.IsNullOrWhiteSpace(txtPalkkatieto.Text .Substring(txtPalkkatieto.Text.Length-1)))
            {
                needToConfirmDate = true;
            }
        }

        private void InitializeComponent()
        {
            JasenmaksuLaskuriEvdanorPage = this;

            var nullToVisibilityConverter = new NullToVisibilityConverter();
            Resources = new ResourceDictionary();
            Resources.Add("InvertBooleanConverter", new InvertBooleanConverter());
            Resources.Add("MaksuvapautuksensyyConverter", new MaksuvapautuksensyyConverter());
            Resources.Add("CurrencyFormatConverter", new CurrencyFormatConverter());
            Resources.Add("NullToVisibilityConverter", nullToVisibilityConverter);
            Resources.Add("StringToVisibilityConverter", new StringToVisibilityConverter());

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
            selite3.SetBinding(VisualElement.IsVisibleProperty, new Binding("Selite3", converter: nullToVisibilityConverter, converterParameter: "True"));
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
            btnMaksa.Clicked += MaksaTapped;
            btnMaksa.SetBinding(VisualElement.IsEnabledProperty, "NaytaMaksutiedot");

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
                    LuoKopiointirivi("Messages.Maksuviite", new Binding("Maksuviite"), VirtuaaliviivakoodiTapped),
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
            return (string)((IMarkupExtension)new TranslateExtension { Value = avain }).ProvideValue(null);
        }

        private static CustomDatePicker LuoPaivamaaravalitsin()
        {
            var valitsin = new CustomDatePicker();
            valitsin.SetBinding(VisualElement.BackgroundColorProperty, "Asetukset.Tyyli.SyottokenttaTaustavari");
            valitsin.SetBinding(CustomDatePicker.BorderColorProperty, "Asetukset.Tyyli.SyottokenttaTaustavari");
            valitsin.SetValue(CustomDatePicker.BorderWidthProperty, 2);
            valitsin.SetValue(CustomDatePicker.TextColorProperty, Color.Black);
            return valitsin;
        }

        private static Style LuoEiKaytossaTyyli(Type kohde, params BindableProperty[] harmaaksi)
        {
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
