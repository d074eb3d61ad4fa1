/*
 * Builds, in code, the cards for a list of memberships, with the roles held in each membership
 * listed inside its card. The constructor gives JasenyydetCollection a template whose factory
 * calls LoadYhdistysTemplate and passes it a second template, built by LoadDataTemplate, for the
 * role rows, so both methods run again for every item rendered. The page is its own binding
 * context: bindings with source: this read page-level settings and texts, while bindings without a
 * source read the current membership or role item. The view model is created only for an
 * authenticated user and fetches its data each time the page appears.
 */
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using KiltaMobiili.BasePages;
using KiltaMobiili.CustomControls;
using KiltaMobiili.Language;
using KiltaMobiili.ViewModels;

namespace KiltaMobiili.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Yhdistystiedot : BaseContentPage
    {
        /// <summary>
        /// Stays null when the user was not authenticated at construction; because BindingContext
        /// is the page, any binding to this property goes through the page.
        /// </summary>
        public YhdistystiedotViewModel YhdistystiedotViewModel { get; set; }

        public Yhdistystiedot(TahoViewModel tahoViewModel)
        {
            // Must run first, because it creates JasenyydetCollection, which the next statement
            // gives a template.
            InitializeComponent();

            // Jäsenyyden kortti, jonka sisällä yhdistyksen roolit.
            JasenyydetCollection.ItemTemplate = new DataTemplate(() => LoadYhdistysTemplate(new DataTemplate(() => LoadDataTemplate())));

            // Authentication is checked once per page instance; if the user signs in later, this
            // instance keeps a null view model and OnAppearing fetches nothing.
            if (KiltaAuthenticationManager.UserIsAuthenticated == true)
            {
                YhdistystiedotViewModel = new YhdistystiedotViewModel(KiltaAuthenticationManager);
            }

            BindingContext = this;
        }

        protected override void OnAppearing()
        {
            // HaeTiedot runs on every appearance, not only the first, so returning to the page
            // requests the data again.
            base.OnAppearing();
            // Without a signed-in user there is no view model and nothing to fetch.
            YhdistystiedotViewModel?.HaeTiedot();
        }

        /// <summary>
        /// Builds one role row: an icon column and a column holding the role name, the person's
        /// name, a phone link and an email link, all bound to the role item.
        /// </summary>
        private Grid LoadDataTemplate()
        {
            Grid mainGrid = new Grid()
            {
                Padding = new Thickness(0, 0, 0, 16),
                ColumnDefinitions = {
                    new ColumnDefinition() { Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("16*") },
                    new ColumnDefinition() { Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("84*") }
                },
                RowDefinitions = {
                    new RowDefinition() { Height = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("Auto") }
                }
            };
            // The row is hidden when the role has no Henkilo. The converter comes straight from
            // the page's own Resources rather than through FindResource, so the application-level
            // fallback does not apply here.
            mainGrid.SetBinding(VisualElement.IsVisibleProperty, path: "Henkilo", converter: (IValueConverter)Resources["NullToVisibilityConverter"]);
            CustomLabel userIcon = new CustomLabel()
            {
                HorizontalOptions = LayoutOptions.Center,
                Style = (Style)FindResource("BasicIcon")
            };
            Grid.SetRow(userIcon, 0);
            Grid.SetColumn(userIcon, 0);
            // The glyph and colour come from page settings, so every role row shows the same icon.
            userIcon.SetBinding(Label.TextProperty, new Binding("Asetukset.Tekstit.IconVanhaYhdistysTiedotRooliNimi", source: this));
            userIcon.SetBinding(Label.TextColorProperty, new Binding("Asetukset.Tyyli.IkoniVari", source: this));
            userIcon.VerticalOptions = LayoutOptions.Start;
            mainGrid.Children.Add(userIcon);
            StackLayout llStack = new StackLayout();
            Grid.SetRow(llStack, 0);
            Grid.SetColumn(llStack, 1);
            Label rooliNimi = new Label()
            {
                Style = Styles.SmallListHeaderStyle
            };
            rooliNimi.SetBinding(Label.TextProperty, path: "RooliNimi");
            llStack.Children.Add(rooliNimi);
            Label henkiloNimi = new Label()
            {
                Style = Styles.BoldBasicTextStyle
            };
            henkiloNimi.SetBinding(Label.TextProperty, path: "Henkilo.KokoNimi");
            llStack.Children.Add(henkiloNimi);
            StackLayout puhStack = new StackLayout()
            {
                Orientation = StackOrientation.Vertical
            };
            // The caption is translated once, when each row is built, rather than through a
            // binding.
            Label puhLabel = new Label()
            {
                Style = Styles.SmallListHeaderStyle,
                Text = (string)((IMarkupExtension)new TranslateExtension() { Value = "Labels.Puhelin" }).ProvideValue(null)
            };
            puhStack.Children.Add(puhLabel);
            PhoneNumberLink puhLink = new PhoneNumberLink()
            {
                Style = Styles.LinkStyle
            };
            // The visible text goes through PhoneToDashConverter, while the next binding gives the
            // link the raw number to dial.
            puhLink.SetBinding(Label.TextProperty, path: "Henkilo.Puhelin", converter: (IValueConverter)Resources["PhoneToDashConverter"]);
            puhLink.SetBinding(PhoneNumberLink.PhoneNumberProperty, path: "Henkilo.Puhelin");
            puhStack.Children.Add(puhLink);
            llStack.Children.Add(puhStack);
            StackLayout emailStack = new StackLayout()
            {
                Orientation = StackOrientation.Vertical
            };
            Label emailLabel = new Label()
            {
                Style = Styles.SmallListHeaderStyle,
                Text = (string)((IMarkupExtension)new TranslateExtension() { Value = "Labels.Email" }).ProvideValue(null)
            };
            emailStack.Children.Add(emailLabel);
            EmailLink emailLink = new EmailLink()
            {
                Style = Styles.LinkStyle
            };
            // The same Henkilo.Email value feeds both the link target and the shown text.
            emailLink.SetBinding(EmailLink.EmailAddressProperty, path: "Henkilo.Email");
            emailLink.SetBinding(Label.TextProperty, path: "Henkilo.Email");
            emailStack.Children.Add(emailLink);
            llStack.Children.Add(emailStack);
            mainGrid.Children.Add(llStack);
            return mainGrid;
        }

        /// <summary>
        /// Builds one membership card: an icon, the association name, then a details stack with the
        /// membership type, additional info, the nested roles, the web address and the logo.
        /// Sections bound to item values that may be null hide themselves through CreateSectionGrid
        /// or the NullToVisibilityConverter.
        /// </summary>
        private Grid LoadYhdistysTemplate(DataTemplate roolitTemplate)
        {
            Grid grid = new Grid { Padding = new Thickness(0, 15, 0, 0) };
            AddColumnsAndRow(grid);

            grid.Children.Add(CreateIcon("Asetukset.Tekstit.IconVanhaYhdistysTiedotYhdistys"));

            StackLayout content = new StackLayout();
            Grid.SetRow(content, 0);
            Grid.SetColumn(content, 1);

            Label jasenyhdistysOtsikko = new Label();
            // This label and the next are shown only when the page setting is false, and the large
            // bold label below only when it is true. For example, with the setting true, the name
            // appears once as a heading, without the small caption above it.
            jasenyhdistysOtsikko.SetBinding(VisualElement.IsVisibleProperty, new Binding("Asetukset.JasenyhdistysOtsikkoOmatTiedotSivulla", converter: (IValueConverter)FindResource("InvertBooleanConverter"), source: this));
            jasenyhdistysOtsikko.Style = Styles.SmallListHeaderStyle;
            jasenyhdistysOtsikko.SetBinding(Label.TextProperty, new Binding("Asetukset.Tekstit.Jasenyhdistys", source: this));
            content.Children.Add(jasenyhdistysOtsikko);

            Label jasenyhdistysNimi = new Label();
            jasenyhdistysNimi.SetBinding(VisualElement.IsVisibleProperty, new Binding("Asetukset.JasenyhdistysOtsikkoOmatTiedotSivulla", converter: (IValueConverter)FindResource("InvertBooleanConverter"), source: this));
            jasenyhdistysNimi.Style = Styles.BoldBasicTextStyle;
            jasenyhdistysNimi.SetBinding(Label.TextProperty, new Binding("Jasenyhdistys.KokoNimi"));
            content.Children.Add(jasenyhdistysNimi);

            Label jasenyhdistysOtsikkona = new Label
            {
                FontAttributes = FontAttributes.Bold,
                FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label))
            };
            jasenyhdistysOtsikkona.SetBinding(VisualElement.IsVisibleProperty, new Binding("Asetukset.JasenyhdistysOtsikkoOmatTiedotSivulla", source: this));
            jasenyhdistysOtsikkona.SetBinding(Label.TextProperty, new Binding("Jasenyhdistys.KokoNimi"));
            content.Children.Add(jasenyhdistysOtsikkona);

            StackLayout details = new StackLayout();

            // Hidden when the item's Jasenlaji is null. Only this section gets the 16-unit top
            // padding that separates the details from the name.
            Grid jasenlajiGrid = CreateSectionGrid("Jasenlaji");
            jasenlajiGrid.Padding = new Thickness(0, 16, 0, 0);
            jasenlajiGrid.Children.Add(CreateIcon("Asetukset.Tekstit.IconVanhaYhdistysTiedotJasenlaji"));
            Label jasenlaji = new Label { Style = Styles.SmallListHeaderStyle };
            Grid.SetRow(jasenlaji, 0);
            Grid.SetColumn(jasenlaji, 1);
            jasenlaji.SetBinding(Label.TextProperty, new Binding("Jasenlaji"));
            jasenlajiGrid.Children.Add(jasenlaji);
            details.Children.Add(jasenlajiGrid);

            // Its visibility follows the item's Lisatiedot; the caption is translated once when
            // the card is built.
            Grid lisatiedotGrid = CreateSectionGrid("Lisatiedot");
            lisatiedotGrid.Children.Add(CreateIcon("Asetukset.Tekstit.IconVanhaYhdistysTiedotLisatiedot"));
            StackLayout lisatiedotStack = new StackLayout();
            Grid.SetRow(lisatiedotStack, 0);
            Grid.SetColumn(lisatiedotStack, 1);
            Label lisatiedotOtsikko = new Label { Style = Styles.SmallListHeaderStyle };
            lisatiedotOtsikko.Text = (string)((IMarkupExtension)new TranslateExtension { Value = "Labels.Lisatiedot" }).ProvideValue(null);
            lisatiedotStack.Children.Add(lisatiedotOtsikko);
            Label lisatiedot = new Label { Style = Styles.BoldBasicTextStyle };
            lisatiedot.SetBinding(Label.TextProperty, new Binding("Lisatiedot"));
            lisatiedotStack.Children.Add(lisatiedot);
            lisatiedotGrid.Children.Add(lisatiedotStack);
            details.Children.Add(lisatiedotGrid);

            // The negative bottom margin pulls the section that follows up by 6 units, against the
            // 16-unit bottom padding of each role row.
            StackLayoutList rolesCollection = new StackLayoutList
            {
                StyleId = "RolesCollection",
                Margin = new Thickness(0, 0, 0, -6),
                Padding = new Thickness(0),
                Spacing = 0
            };
            // Each role item becomes the binding context of a row built from roolitTemplate, so
            // the role bindings in LoadDataTemplate resolve against it.
            rolesCollection.SetBinding(StackLayoutList.ItemsSourceProperty, new Binding("Roolit"));
            rolesCollection.ItemTemplate = roolitTemplate;
            details.Children.Add(rolesCollection);

            // Hidden when the association has no Www value; the same value is the link target and
            // its shown text.
            Grid verkkosivutGrid = CreateSectionGrid("Jasenyhdistys.Www");
            verkkosivutGrid.Children.Add(CreateIcon("Asetukset.Tekstit.IconVanhaYhdistysTiedotVerkkosivut"));
            StackLayout verkkosivutStack = new StackLayout();
            Grid.SetRow(verkkosivutStack, 0);
            Grid.SetColumn(verkkosivutStack, 1);
            verkkosivutStack.Children.Add(new Label { Style = Styles.SmallListHeaderStyle, Text = "Verkkosivut" });
            WebLink verkkosivut = new WebLink();
            verkkosivut.SetBinding(WebLink.NavigateUrlProperty, new Binding("Jasenyhdistys.Www"));
            verkkosivut.Style = Styles.LinkStyle;
            verkkosivut.SetBinding(Label.TextProperty, new Binding("Jasenyhdistys.Www"));
            verkkosivutStack.Children.Add(verkkosivut);
            verkkosivutGrid.Children.Add(verkkosivutStack);
            details.Children.Add(verkkosivutGrid);

            Image logo = new Image
            {
                Margin = new Thickness(5, 5, 0, 0),
                Aspect = Aspect.AspectFit
            };
            // The logo is hidden when Yhdistyskuva.Kuva is null, and a separate converter turns
            // that same value into an image source.
            logo.SetBinding(VisualElement.IsVisibleProperty, new Binding("Yhdistyskuva.Kuva", converter: (IValueConverter)FindResource("NullToVisibilityConverter")));
            logo.SetBinding(Image.SourceProperty, new Binding("Yhdistyskuva.Kuva", converter: (IValueConverter)FindResource("YhdistyskuvaToImagesourceConverter")));
            logo.Style = Styles.YhdistysLogoStyle;
            details.Children.Add(logo);

            content.Children.Add(details);
            grid.Children.Add(content);
            return grid;
        }

        /// <summary>
        /// Uses the same 16-to-84 star split as the grid in LoadDataTemplate, so icons line up
        /// across cards and role rows. For example, 300 units of width, before column spacing, give
        /// 48 to the icon and 252 to the content.
        /// </summary>
        private static void AddColumnsAndRow(Grid grid)
        {
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(16, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(84, GridUnitType.Star) });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
        }

        /// <summary>
        /// The visibility path is resolved against the current item, not the page, because this
        /// binding has no source.
        /// </summary>
        private Grid CreateSectionGrid(string visibilityPath)
        {
            Grid grid = new Grid();
            grid.SetBinding(VisualElement.IsVisibleProperty, new Binding(visibilityPath, converter: (IValueConverter)FindResource("NullToVisibilityConverter")));
            AddColumnsAndRow(grid);
            return grid;
        }

        /// <summary>
        /// The path is resolved against the page, so the glyph comes from page settings, not the
        /// item. The icon sits in row 0, column 0 of the grid it is added to.
        /// </summary>
        private CustomLabel CreateIcon(string textPath)
        {
            CustomLabel icon = new CustomLabel();
            Grid.SetRow(icon, 0);
            Grid.SetColumn(icon, 0);
            icon.HorizontalOptions = LayoutOptions.Center;
            icon.Style = (Style)FindResource("BasicIcon");
            icon.SetBinding(Label.TextProperty, new Binding(textPath, source: this));
            icon.SetBinding(Label.TextColorProperty, new Binding("Asetukset.Tyyli.IkoniVari", source: this));
            icon.VerticalOptions = LayoutOptions.Start;
            return icon;
        }

        /// <summary>
        /// Looks in the page's resources first, then in the application's. Because the template
        /// factories call it for each rendered item, a missing key surfaces as a
        /// KeyNotFoundException when an item is drawn, not when the page is built.
        /// </summary>
        private object FindResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out object value))
            {
                return value;
            }
            if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
            {
                return value;
            }
            throw new KeyNotFoundException(key);
        }
    }
}
