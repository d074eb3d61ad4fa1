/*
 * Builds in code a page that lists the view model's Jasenmaksut collection as cards. Above the
 * list is a header with two texts and two navigation buttons. An empty state is chosen through
 * TemplateState, and a dimmed overlay with a spinner follows IsBusy. Bindings without an explicit
 * source resolve against the JasenmaksutUusiViewModel set as BindingContext, while those created
 * with source: this read the page's own Asetukset. OnAppearing loads data only while DataLoaded is
 * false, and both navigation handlers clear that flag before pushing another page. Each item is
 * drawn by the card from CreateJasenmaksuTemplate or the one from MaksuvapautusTemplateLoader, as
 * JasenmaksuTemplateSelector decides.
 */
using KT.Utils.Mobile;
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Xaml.Internals;
using KiltaMobiili.ViewModels.Jasenmaksut;
using KiltaMobiili.BasePages;
using KiltaMobiili.WebApi;
using KiltaMobiili.Language;
using KiltaMobiili.CustomControls;
using KiltaMobiili.Views.Converters;

namespace KiltaMobiili.Views.Jasenmaksut
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class JasenmaksutAmmattiliitto : BaseContentPage
    {
        /// <summary>
        /// Created once in the constructor and used as BindingContext for the whole page. Its
        /// DataLoaded flag is what OnAppearing and the navigation handlers coordinate through.
        /// </summary>
        private readonly JasenmaksutUusiViewModel viewModel;
        private JasenmaksutAmmattiliitto MaksutPage;
        private Grid activityOverlay;
        private ActivityIndicator activityIndicator;

        public JasenmaksutAmmattiliitto()
        {
            // Runs before BindingContext is assigned; the source-less bindings it creates only
            // start resolving once the view model is set on the next lines.
            InitializeComponent();
            viewModel = new JasenmaksutUusiViewModel(KiltaAuthenticationManager);
            BindingContext = viewModel;
        }

        protected override void OnAppearing()
        {
            // Prevents a reload every time the page reappears; a reload happens only after
            // something has reset DataLoaded to false.
            if(!viewModel.DataLoaded)
            {
                viewModel.LoadData();
            }
        }

        private async void Handle_SiirryLaskuriin_Clicked(object sender, EventArgs e)
        {
            // Cleared before pushing so that OnAppearing runs LoadData again when the pushed page
            // is popped and this page reappears.
            viewModel.DataLoaded = false;
            await Navigation.PushAsync(Asetukset.PageManager.GetJasenmaksulaskuriPage());
        }
        private async void Handle_SiirryVapautuksiin_Clicked(object sender, EventArgs e)
        {
            viewModel.DataLoaded = false;
            await Navigation.PushAsync(Asetukset.PageManager.GetJasenmaksuvapautusPage());
        }


        /// <summary>
        /// Handles the invoice button inside each card. The button's CommandParameter is bound to
        /// the item itself, so the cast yields the JasenmaksuViewModel of the tapped card; any
        /// other parameter type would make item null.
        /// </summary>
        private async void Handle_Clicked(object sender, EventArgs e)
        {
            // Shows the overlay and spinner, since both are bound to IsBusy.
            viewModel.IsBusy = true;

            var button = sender as Button;
            var item = button.CommandParameter as JasenmaksuViewModel;

            // On iOS the invoice URL is formatted by WebUtils and handed to the system launcher;
            // on other platforms the file is downloaded and opened through FileUtility instead.
            if (Xamarin.Forms.Device.RuntimePlatform == Xamarin.Forms.Device.iOS)
            {
                await Launcher.OpenAsync(new Uri(WebUtils.FormatUrl(item.Jasenmaksu.LaskutiedostoUrl, false)));
            }
            else
            {
                // Gives the downloaded file a name of the form Lasku_yyyy-MM-dd.pdf, built from
                // the item's Alkupvm.
                var date = item.Jasenmaksu.Alkupvm.ToString("yyyy-MM-dd");
                await FileUtility.DownloadAndView(item.Jasenmaksu.LaskutiedostoUrl, "temp", "Lasku_" + date + ".pdf");
            }
            // Reached only after the awaited open or download completes, which hides the overlay
            // again.
            viewModel.IsBusy = false;
        }

        /// <summary>
        /// Builds the whole visual tree and resource dictionary. The resource order matters: the
        /// empty-view and item templates must exist before the two selectors that reference them
        /// are added. Resources is assigned early because CreateJasenmaksuTemplate later looks keys
        /// up there through FindResource. The root Grid holds the main layout, the overlay and the
        /// indicator in the same cell, and the later children draw on top, so while IsBusy is true
        /// the dimmed overlay and spinner cover the list.
        /// </summary>
        private void InitializeComponent()
        {
            var nameScope = NameScope.GetNameScope(this) ?? new NameScope();
            NameScope.SetNameScope(this, nameScope);
            nameScope.RegisterName("MaksutPage", this);
            if (StyleId == null)
            {
                StyleId = "MaksutPage";
            }

            var resources = new ResourceDictionary();
            Resources = resources;
            resources.Add("NullToVisibilityConverter", new NullToVisibilityConverter());

            var loadingEmptyView = EmptyItemTemplate;
            resources.Add("LoadingEmptyView", loadingEmptyView);

            var errorEmptyView = UnavailableTemplate;
            resources.Add("ErrorEmptyView", errorEmptyView);

            var nothingFoundEmptyView = LuoEiJasenmaksujaTemplate();
            resources.Add("NothingFoundEmptyView", nothingFoundEmptyView);

            resources.Add("TemplateSelector", new EmptyViewTemplateSelector
            {
                EmptyTemplate = nothingFoundEmptyView,
                ErrorTemplate = errorEmptyView,
                LoadingTemplate = loadingEmptyView
            });

            var jasenmaksuTemplate = new DataTemplate(() => CreateJasenmaksuTemplate());
            resources.Add("Jasenmaksu", jasenmaksuTemplate);

            var maksuVapautusTemplate = new DataTemplate(() => new MaksuvapautusTemplateLoader().LoadDataTemplate());
            resources.Add("MaksuVapautus", maksuVapautusTemplate);

            resources.Add("JasenmaksuTemplateSelector", new JasenmaksuTemplateSelector
            {
                JasenmaksuTemplate = jasenmaksuTemplate,
                MaksuvapautusTemplate = maksuVapautusTemplate
            });

            Title = Translate("Labels.Jasenmaksut");
            SetBinding(BackgroundColorProperty, new Binding("Asetukset.Tyyli.KorttinakymanTaustavari"));
            SetBinding(IconImageSourceProperty, new Binding("Asetukset.TabKuvakeJasenmaksut"));

            var appResources = Application.Current.Resources;

            var seliteLabel = new Label
            {
                FontAttributes = FontAttributes.Bold,
                FontSize = 30d
            };
            seliteLabel.SetBinding(Label.TextProperty, new Binding("Asetukset.Tekstit.JasenmaksutSelite", source: this));

            var selite2Label = new Label
            {
                Style = (Style)appResources["BasicText"]
            };
            selite2Label.SetBinding(Label.TextProperty, new Binding("Asetukset.Tekstit.JasenmaksutSelite2", source: this));

            var tekstit = new StackLayout
            {
                Padding = new Thickness(0d, 10d, 10d, 15d)
            };
            tekstit.Children.Add(seliteLabel);
            tekstit.Children.Add(selite2Label);

            var laskuriButton = new Button
            {
                Padding = new Thickness(10d, 0d)
            };
            laskuriButton.Clicked += Handle_SiirryLaskuriin_Clicked;
            laskuriButton.Text = Translate("Messages.SiirryJasenmaksulaskuriin");

            var vapautusButton = new Button
            {
                Padding = new Thickness(10d, 0d)
            };
            vapautusButton.Clicked += Handle_SiirryVapautuksiin_Clicked;
            vapautusButton.Text = Translate("Messages.SiirryJasenmaksuvapaukseen");
            vapautusButton.SetBinding(IsVisibleProperty, new Binding("Asetukset.NaytetaanJasenmaksuvapautusilmoitus", source: this));

            var headerContent = new StackLayout();
            headerContent.Children.Add(tekstit);
            headerContent.Children.Add(laskuriButton);
            headerContent.Children.Add(vapautusButton);

            var header = new Frame
            {
                CornerRadius = 0f,
                BackgroundColor = Color.White,
                Content = headerContent
            };

            var collectionView = new CollectionView();
            collectionView.SetBinding(ItemsView.EmptyViewProperty, new Binding("TemplateState"));
            collectionView.EmptyViewTemplate = (DataTemplate)resources["TemplateSelector"];
            collectionView.ItemTemplate = (DataTemplate)resources["JasenmaksuTemplateSelector"];
            collectionView.SetBinding(ItemsView.ItemsSourceProperty, new Binding("Jasenmaksut"));
            collectionView.Header = header;
            collectionView.Footer = new StackLayout
            {
                HeightRequest = 16d
            };

            var mainLayout = new StackLayout
            {
                Style = (Style)appResources["MainLayout"]
            };
            mainLayout.Children.Add(collectionView);

            var overlay = new Grid
            {
                BackgroundColor = new Color(0d, 0d, 0d, 0.6000000238418579),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            overlay.SetBinding(IsVisibleProperty, new Binding("IsBusy"));

            var indicator = new ActivityIndicator
            {
                VerticalOptions = LayoutOptions.Center
            };
            indicator.SetBinding(ActivityIndicator.IsRunningProperty, new Binding("IsBusy"));
            indicator.SetBinding(IsVisibleProperty, new Binding("IsBusy"));
            indicator.SetBinding(ActivityIndicator.ColorProperty, new Binding("Asetukset.Tyyli.ActivityIndicatorVari"));

            nameScope.RegisterName("activityOverlay", overlay);
            if (overlay.StyleId == null)
            {
                overlay.StyleId = "activityOverlay";
            }
            nameScope.RegisterName("activityIndicator", indicator);
            if (indicator.StyleId == null)
            {
                indicator.StyleId = "activityIndicator";
            }

            MaksutPage = this;
            activityOverlay = overlay;
            activityIndicator = indicator;

            var root = new Grid();
            root.Children.Add(mainLayout);
            root.Children.Add(overlay);
            root.Children.Add(indicator);

            Content = root;
        }

        /// <summary>
        /// Evaluates TranslateExtension directly, with a null service provider, and casts its
        /// result to string; Kaanna does the same thing.
        /// </summary>
        private static string Translate(string key)
        {
            return (string)((IMarkupExtension)new TranslateExtension { Value = key }).ProvideValue(null);
        }

        /// <summary>
        /// Returns a new, blank template on each read. It is registered as the loading template, so
        /// nothing is shown while data loads.
        /// </summary>
        private DataTemplate EmptyItemTemplate => new DataTemplate(() => new StackLayout());

        /// <summary>
        /// Used as the error template: a bold centered title followed by an italic hint, both
        /// translated when each instance is created.
        /// </summary>
        private DataTemplate UnavailableTemplate => new DataTemplate(() =>
        {
            var layout = new StackLayout();

            // The 65-unit top margin pushes the message down from the header rather than placing
            // it directly under it.
            var titleLabel = new Label
            {
                Margin = new Thickness(10, 65, 10, 10),
                FontAttributes = FontAttributes.Bold,
                FontSize = 18,
                HorizontalOptions = LayoutOptions.Fill,
                HorizontalTextAlignment = TextAlignment.Center,
                Text = Translate("Labels.JasenmaksujaEiSaatavilla")
            };
            layout.Children.Add(titleLabel);

            var hintLabel = new Label
            {
                FontAttributes = FontAttributes.Italic,
                FontSize = 12,
                HorizontalOptions = LayoutOptions.Fill,
                HorizontalTextAlignment = TextAlignment.Center,
                Text = Translate("Messages.KokeileMyohemmin")
            };
            layout.Children.Add(hintLabel);

            return layout;
        });

        /// <summary>
        /// Builds the template the empty-view selector uses when the list has no items; it is laid
        /// out the same way as UnavailableTemplate but uses different texts.
        /// </summary>
        private static DataTemplate LuoEiJasenmaksujaTemplate()
        {
            return new DataTemplate(() =>
            {
                var layout = new StackLayout();
                // Gives each created layout its own name scope, so repeated instances do not share
                // registered names.
                NameScope.SetNameScope(layout, new NameScope());

                var otsikko = new Label
                {
                    Margin = new Thickness(10d, 65d, 10d, 10d),
                    FontAttributes = FontAttributes.Bold,
                    FontSize = 18d,
                    HorizontalOptions = LayoutOptions.Fill,
                    HorizontalTextAlignment = TextAlignment.Center,
                    Text = Kaanna("Labels.JasenmaksujaiOle")
                };
                layout.Children.Add(otsikko);

                var viesti = new Label
                {
                    FontAttributes = FontAttributes.Italic,
                    FontSize = 12d,
                    HorizontalOptions = LayoutOptions.Fill,
                    HorizontalTextAlignment = TextAlignment.Center,
                    Text = Kaanna("Messages.PalaaMyohemmin")
                };
                layout.Children.Add(viesti);

                return layout;
            });
        }

        private static string Kaanna(string avain)
        {
            var kaannos = new KiltaMobiili.Language.TranslateExtension { Value = avain };
            return (string)((IMarkupExtension)kaannos).ProvideValue(null);
        }

        /// <summary>
        /// Called by the DataTemplate for every item whose card it draws, so all bindings here
        /// resolve against that item's binding context. FindResource reads the page's Resources,
        /// which InitializeComponent has already filled by the time any item is drawn.
        /// </summary>
        private View CreateJasenmaksuTemplate()
        {
            var iconLabel = new Label
            {
                FontSize = 30,
                HorizontalOptions = LayoutOptions.Center,
                Style = (Style)FindResource("BasicIcon"),
                Text = Translate("Labels.IconJasenmaksu"),
                TextColor = Color.Black,
                VerticalOptions = LayoutOptions.Start
            };
            Grid.SetColumn(iconLabel, 0);

            var alkupvmLabel = new Label();
            // Visibility of the date range is read from the item's own Asetukset path, not the
            // page's.
            alkupvmLabel.SetBinding(VisualElement.IsVisibleProperty, "Asetukset.IsJasenmaksutAlkuJaLoppupvmVisible");
            alkupvmLabel.SetBinding(Label.TextProperty, new Binding("Jasenmaksu.Alkupvm", stringFormat: "{0:dd.MM.yyyy}"));

            var separatorLabel = new Label();
            separatorLabel.SetBinding(VisualElement.IsVisibleProperty, "Asetukset.IsJasenmaksutAlkuJaLoppupvmVisible");
            separatorLabel.Style = (Style)FindResource("SmallListHeader");
            separatorLabel.Text = "-";

            var loppupvmLabel = new Label();
            loppupvmLabel.SetBinding(VisualElement.IsVisibleProperty, "Asetukset.IsJasenmaksutAlkuJaLoppupvmVisible");
            loppupvmLabel.SetBinding(Label.TextProperty, new Binding("Jasenmaksu.Loppupvm", stringFormat: "{0:dd.MM.yyyy}"));

            var periodLayout = new StackLayout { Orientation = StackOrientation.Horizontal };
            periodLayout.Children.Add(alkupvmLabel);
            periodLayout.Children.Add(separatorLabel);
            periodLayout.Children.Add(loppupvmLabel);

            var nimiLabel = new Label();
            nimiLabel.SetBinding(Label.TextProperty, "MaksunNimi");

            var summaLabel = new Label();
            // Formats the amount with two decimals; 12.5 becomes 12.50, with the decimal separator
            // taken from the current culture.
            summaLabel.SetBinding(Label.TextProperty, new Binding("Jasenmaksu.Summa", stringFormat: "{0:F2}"));

            var currencyLabel = new Label { Text = "€" };

            var amountLayout = new StackLayout { Orientation = StackOrientation.Horizontal };
            amountLayout.Children.Add(nimiLabel);
            amountLayout.Children.Add(summaLabel);
            amountLayout.Children.Add(currencyLabel);

            var kirjausPvmTitle = new Label { Text = Translate("Labels.KirjausPvm") };

            var tositepvmLabel = new Label();
            tositepvmLabel.SetBinding(Label.TextProperty, new Binding("Jasenmaksu.Tositepvm", stringFormat: "{0:dd.MM.yyyy}"));

            var dateLayout = new StackLayout { Orientation = StackOrientation.Horizontal };
            dateLayout.Children.Add(kirjausPvmTitle);
            dateLayout.Children.Add(tositepvmLabel);

            var buttonLayout = new StackLayout { Padding = new Thickness(0, 10, 0, 0) };
            // Visibility of the invoice button is derived from LaskutiedostoUrl through the
            // converter registered in InitializeComponent.
            buttonLayout.SetBinding(VisualElement.IsVisibleProperty, new Binding("Jasenmaksu.LaskutiedostoUrl", converter: (IValueConverter)FindResource("NullToVisibilityConverter")));

            var openInvoiceButton = new Button
            {
                BackgroundColor = Color.FromHex("#68AA4C")
            };
            openInvoiceButton.Clicked += Handle_Clicked;
            // Binding to "." passes the item itself, which Handle_Clicked reads back as its
            // JasenmaksuViewModel.
            openInvoiceButton.SetBinding(Button.CommandParameterProperty, ".");
            openInvoiceButton.CornerRadius = 5;
            openInvoiceButton.HeightRequest = 40;
            openInvoiceButton.HorizontalOptions = LayoutOptions.StartAndExpand;
            openInvoiceButton.Text = Translate("Labels.AvaaLasku");
            openInvoiceButton.TextColor = Color.White;
            openInvoiceButton.WidthRequest = 120;
            buttonLayout.Children.Add(openInvoiceButton);

            var detailsLayout = new StackLayout();
            Grid.SetColumn(detailsLayout, 1);
            detailsLayout.Children.Add(periodLayout);
            detailsLayout.Children.Add(amountLayout);
            detailsLayout.Children.Add(dateLayout);
            detailsLayout.Children.Add(buttonLayout);

            var grid = new Grid { Padding = new Thickness(0, 10) };
            // The star widths split the row 15 to 85: on a 400-unit-wide card, the icon gets 60
            // and the details get 340.
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(15, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(85, GridUnitType.Star) });
            grid.Children.Add(iconLabel);
            grid.Children.Add(detailsLayout);

            // Three nested layouts, each taking its style from resources, produce the card frame:
            // the padding wraps the outer layout, which wraps the main layout.
            var cardMain = new StackLayout { Style = (Style)FindResource("CardMain") };
            cardMain.Children.Add(grid);

            var cardOuter = new StackLayout { Style = (Style)FindResource("CardOuter") };
            cardOuter.Children.Add(cardMain);

            var cardPadding = new StackLayout { Style = (Style)FindResource("CardPadding") };
            cardPadding.Children.Add(cardOuter);

            return cardPadding;
        }

        /// <summary>
        /// Looks in the page's dictionary first and falls back to the application dictionary. That
        /// indexer throws if the key is in neither.
        /// </summary>
        private object FindResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
            {
                return value;
            }

            return Application.Current.Resources[key];
        }

        private sealed partial class MaksuvapautusTemplateLoader {
            /// <summary>
            /// Appended after the supplied element chain in ProvideValue. While it stays empty, the
            /// target chain holds only the elements passed in.
            /// </summary>
            internal object[] parentValues = new object[0];

            /// <summary>
            /// Builds the card used for exemption items. It has the same frame, icon and date row
            /// as CreateJasenmaksuTemplate, but no amount or invoice button, and adds a status row.
            /// Styles and texts are resolved by evaluating markup extensions through ProvideValue
            /// instead of FindResource.
            /// </summary>
            internal object LoadDataTemplate() {
                var cardPadding = new StackLayout();
                var cardOuter = new StackLayout();
                var cardMain = new StackLayout();
                var grid = new Grid();
                var iconLabel = new Label();
                var infoLayout = new StackLayout();
                var datesLayout = new StackLayout();
                var startLabel = new Label();
                var dashLabel = new Label();
                var endLabel = new Label();
                var nameLayout = new StackLayout();
                var nameLabel = new Label();
                var statusLayout = new StackLayout();
                var statusTitleLabel = new Label();
                var statusValueLabel = new Label();

                var nameScope = new NameScope();
                NameScope.SetNameScope(cardPadding, nameScope);

                // Each call passes the element first and then its enclosing layouts outward, so
                // the extension can search them for the key before falling back to the application
                // resources.
                cardPadding.Style = (Style)ProvideValue(new StaticResourceExtension { Key = "CardPadding" }, VisualElement.StyleProperty, nameScope, 127, 30,
                    cardPadding);
                cardOuter.Style = (Style)ProvideValue(new StaticResourceExtension { Key = "CardOuter" }, VisualElement.StyleProperty, nameScope, 128, 34,
                    cardOuter, cardPadding);
                cardMain.Style = (Style)ProvideValue(new StaticResourceExtension { Key = "CardMain" }, VisualElement.StyleProperty, nameScope, 129, 38,
                    cardMain, cardOuter, cardPadding);

                grid.Padding = new Thickness(0.0, 10.0);
                // Parses the same 15* and 85* star widths that CreateJasenmaksuTemplate sets
                // directly.
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("15*") });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("85*") });

                Grid.SetColumn(iconLabel, 0);
                iconLabel.FontSize = 30;
                iconLabel.HorizontalOptions = LayoutOptions.Center;
                iconLabel.Style = (Style)ProvideValue(new StaticResourceExtension { Key = "BasicIcon" }, VisualElement.StyleProperty, nameScope, 139, 37,
                    iconLabel, grid, cardMain, cardOuter, cardPadding);
                iconLabel.Text = (string)ProvideValue(new TranslateExtension { Value = "Labels.IconJasenmaksu" }, Label.TextProperty, nameScope, 140, 37,
                    iconLabel, grid, cardMain, cardOuter, cardPadding);
                iconLabel.TextColor = Color.Black;
                iconLabel.VerticalOptions = LayoutOptions.Start;
                grid.Children.Add(iconLabel);

                Grid.SetColumn(infoLayout, 1);

                datesLayout.Orientation = StackOrientation.Horizontal;

                startLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("Asetukset.IsJasenmaksutAlkuJaLoppupvmVisible"));
                startLabel.SetBinding(Label.TextProperty, new Binding("Jasenmaksu.Alkupvm", stringFormat: "{0:dd.MM.yyyy}"));
                datesLayout.Children.Add(startLabel);

                dashLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("Asetukset.IsJasenmaksutAlkuJaLoppupvmVisible"));
                dashLabel.Style = (Style)ProvideValue(new StaticResourceExtension { Key = "SmallListHeader" }, VisualElement.StyleProperty, nameScope, 150, 45,
                    dashLabel, datesLayout, infoLayout, grid, cardMain, cardOuter, cardPadding);
                dashLabel.Text = "-";
                datesLayout.Children.Add(dashLabel);

                endLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("Asetukset.IsJasenmaksutAlkuJaLoppupvmVisible"));
                endLabel.SetBinding(Label.TextProperty, new Binding("Jasenmaksu.Loppupvm", stringFormat: "{0:dd.MM.yyyy}"));
                datesLayout.Children.Add(endLabel);

                infoLayout.Children.Add(datesLayout);

                nameLayout.Orientation = StackOrientation.Horizontal;
                nameLabel.SetBinding(Label.TextProperty, new Binding("MaksunNimi"));
                nameLayout.Children.Add(nameLabel);

                infoLayout.Children.Add(nameLayout);

                statusLayout.Orientation = StackOrientation.Horizontal;
                // The status row appears only while the item's VapautusKasittelyssa is true.
                statusLayout.SetBinding(VisualElement.IsVisibleProperty, new Binding("VapautusKasittelyssa"));

                statusTitleLabel.Text = (string)ProvideValue(new TranslateExtension { Value = "Labels.JasenmaksunTila" }, Label.TextProperty, nameScope, 162, 48,
                    statusTitleLabel, statusLayout, infoLayout, grid, cardMain, cardOuter, cardPadding);
                statusLayout.Children.Add(statusTitleLabel);

                statusValueLabel.Text = (string)ProvideValue(new TranslateExtension { Value = "Labels.Kasittelyssa" }, Label.TextProperty, nameScope, 163, 48,
                    statusValueLabel, statusLayout, infoLayout, grid, cardMain, cardOuter, cardPadding);
                statusLayout.Children.Add(statusValueLabel);

                infoLayout.Children.Add(statusLayout);

                grid.Children.Add(infoLayout);

                cardMain.Children.Add(grid);

                cardOuter.Children.Add(cardMain);

                cardPadding.Children.Add(cardOuter);

                return cardPadding;
            }

            /// <summary>
            /// Builds the service provider a markup extension expects. It concatenates the element
            /// chain with parentValues (three elements plus an empty parentValues gives three
            /// objects) and registers one SimpleValueTargetProvider as both the value target and
            /// the reference provider. It also adds the given position as line info, then evaluates
            /// the extension against these services.
            /// </summary>
            object ProvideValue(IMarkupExtension extension, BindableProperty property, INameScope nameScope, int line, int column, params object[] elementAndAncestors) {
                var objects = new object[elementAndAncestors.Length + parentValues.Length];
                Array.Copy(elementAndAncestors, 0, objects, 0, elementAndAncestors.Length);
                Array.Copy(parentValues, 0, objects, elementAndAncestors.Length, parentValues.Length);

                var target = new SimpleValueTargetProvider(objects, property, nameScope);
                var services = new XamlServiceProvider();
                services.Add(typeof(IProvideValueTarget), target);
                services.Add(typeof(IReferenceProvider), target);
                services.Add(typeof(IXmlLineInfoProvider), new XmlLineInfoProvider(new XmlLineInfo(line, column)));
                return extension.ProvideValue(services);
            }
        }
    }
}
