/*
 * Builds the app's shared Label, Layout, Button and Image styles from one Tyyliasetukset instance.
 * It stores them both in static properties and under string keys in a ResourceDictionary. Code
 * refers to the static properties directly, while pages look up the keyed entries through
 * Application.Current.Resources. The static properties are null until AddStyleResources has run,
 * so it must run before any page that reads them is built, and calling it again replaces the
 * static styles and overwrites the keyed entries. Two helpers build the Label and Layout styles,
 * and two DataTemplates for empty lists are registered alongside them.
 */
using KiltaMobiili.Asetukset;
using KiltaMobiili.Language;
using Xamarin.Forms;

namespace KiltaMobiili.Views
{
    /// <summary>Sovelluksen yhteiset tyylit. AddStyleResources luo ne tyyliasetusten väreistä
    /// ja ko'oista, asettaa staattiset tyylit ja lisää sovelluksen resursseihin avaimet,
    /// joihin sivut viittaavat (StaticResource ja Application.Current.Resources).</summary>
    public static class Styles
    {
        public static Style IconStyle { get; private set; }
        public static Style BoldBasicTextStyle { get; private set; }
        public static Style LinkStyle { get; private set; }
        public static Style LoginLinkStyle { get; private set; }
        public static Style SmallListHeaderStyle { get; private set; }
        public static Style BigListHeaderStyle { get; private set; }
        public static Style BoldMainMenuHuomioHeaderStyle { get; private set; }
        public static Style BoldMainMenuListHeaderStyle { get; private set; }
        public static Style CardPaddingStyle { get; private set; }
        public static Style CardOuterStyle { get; private set; }
        public static Style CardMainStyle { get; private set; }
        public static Style YhdistysLogoStyle { get; private set; }

        /// <summary>
        /// Luo tyylit annetuista tyyliasetuksista ja lisää ne resursseihin.
        /// </summary>
        public static void AddStyleResources(ResourceDictionary resources, Tyyliasetukset tyyli)
        {
            // Every label font size is multiplied by this factor: with k = 1.2, basic text becomes
            // 14 × 1.2 = 16.8 and page headers 22 × 1.2 = 26.4.
            double k = tyyli.FontinKokokerroin;

            IconStyle = LabelStyle(tyyli.IkoniVari, 20 * k);
            // The font setter is added after LabelStyle has run, so icons keep its colour, size
            // and attribute setters and also get the icon font.
            IconStyle.Setters.Add(new Setter { Property = Label.FontFamilyProperty, Value = tyyli.IconFont });
            // basicText, pageHeader, pageSubHeader, mainLayout and orderButton have no static
            // property and can be reached only through their resource keys.
            Style basicText = LabelStyle(tyyli.TekstiVari, 14 * k);
            BoldBasicTextStyle = LabelStyle(tyyli.TekstiVari, 14 * k, FontAttributes.Bold);
            LinkStyle = LabelStyle(tyyli.UrlLinkkiVari, 14 * k);
            LoginLinkStyle = LabelStyle(tyyli.LoginLinkkiVari, 14 * k);
            SmallListHeaderStyle = LabelStyle(tyyli.ListaAliotsikkovari, 12 * k);
            BigListHeaderStyle = LabelStyle(tyyli.ListaOtsikkovari, 18 * k, FontAttributes.Bold);
            BoldMainMenuHuomioHeaderStyle = LabelStyle(tyyli.MainMenuHuomioHeaderTekstivari, 16 * k, FontAttributes.Bold);
            BoldMainMenuListHeaderStyle = LabelStyle(tyyli.MainMenuHeaderTekstivari, 16 * k, FontAttributes.Bold);
            Style pageHeader = LabelStyle(tyyli.ListaOtsikkovari, 22 * k, FontAttributes.Bold);
            Style pageSubHeader = LabelStyle(tyyli.TekstiVari, 16 * k);

            // Passing null skips the background setter, so this padding-only style leaves the
            // element's own background unchanged.
            CardPaddingStyle = LayoutStyle(null, new Thickness(10, 5));
            // CardOuterStyle has 1 unit of padding in the border colour, and CardMainStyle has a
            // white background, so a card using both shows a 1-unit strip of border colour around
            // the white area.
            CardOuterStyle = LayoutStyle(Tyyliasetukset.colKorttinakymaReunus, new Thickness(1));
            CardMainStyle = LayoutStyle(Tyyliasetukset.colDefaultValkoinen, new Thickness(10));
            Style mainLayout = LayoutStyle(null, new Thickness(10));

            Style orderButton = new Style(typeof(Button))
            {
                Setters =
                {
                    new Setter { Property = Button.BackgroundColorProperty, Value = tyyli.PainikeTaustavari },
                    new Setter { Property = Button.TextColorProperty, Value = tyyli.PainikeTekstivari },
                    new Setter { Property = Button.FontSizeProperty, Value = 16 * k }
                }
            };

            // 80.0 is written as a double literal to match the double type of the height property.
            YhdistysLogoStyle = new Style(typeof(Image))
            {
                Setters =
                {
                    new Setter { Property = Image.AspectProperty, Value = Aspect.AspectFit },
                    new Setter { Property = VisualElement.HeightRequestProperty, Value = 80.0 }
                }
            };

            resources["BasicIcon"] = IconStyle;
            resources["BasicText"] = basicText;
            resources["Link"] = LinkStyle;
            // This key is a full type name, the form Xamarin.Forms uses to look up implicit
            // styles, so controls of that type get LinkStyle without naming a style.
            resources["KiltaMobiili.CustomControls.WebLink"] = LinkStyle;
            resources["SmallListHeader"] = SmallListHeaderStyle;
            resources["PageHeader"] = pageHeader;
            resources["PageSubHeader"] = pageSubHeader;
            resources["CardPadding"] = CardPaddingStyle;
            resources["CardOuter"] = CardOuterStyle;
            resources["CardMain"] = CardMainStyle;
            resources["MainLayout"] = mainLayout;
            resources["OrderButton"] = orderButton;

            // Tyhjien listojen yhteiset näkymät (EmptyViewTemplateSelector).
            resources["LoadingView"] = new DataTemplate(() => new StackLayout());
            // The texts are read from LanguageManager each time the template creates a view, and
            // the font sizes 18 and 12 are fixed, not multiplied by k.
            resources["GenericErrorEmptyView"] = new DataTemplate(() => new StackLayout
            {
                Children =
                {
                    new Label
                    {
                        Margin = new Thickness(10, 25, 10, 10),
                        FontAttributes = FontAttributes.Bold,
                        FontSize = 18,
                        HorizontalTextAlignment = TextAlignment.Center,
                        Text = LanguageManager.Messages.ERROR_General
                    },
                    new Label
                    {
                        FontAttributes = FontAttributes.Italic,
                        FontSize = 12,
                        HorizontalTextAlignment = TextAlignment.Center,
                        Text = LanguageManager.Labels.ListausSubtext
                    }
                }
            });
        }

        /// <summary>
        /// Each label style always sets colour, size and font attributes, and FontAttributes.None
        /// is written out when no attributes are given.
        /// </summary>
        private static Style LabelStyle(Color tekstinVari, double fontinKoko, FontAttributes fontAttributes = FontAttributes.None)
        {
            return new Style(typeof(Label))
            {
                Setters =
                {
                    new Setter { Property = Label.TextColorProperty, Value = tekstinVari },
                    new Setter { Property = Label.FontSizeProperty, Value = fontinKoko },
                    new Setter { Property = Label.FontAttributesProperty, Value = fontAttributes }
                }
            };
        }

        /// <summary>
        /// The target type is Layout, so the style applies to StackLayout, Grid and other layouts,
        /// and only the padding setter is added every time.
        /// </summary>
        private static Style LayoutStyle(Color? taustavari, Thickness padding)
        {
            var style = new Style(typeof(Layout));
            style.Setters.Add(new Setter { Property = Layout.PaddingProperty, Value = padding });
            if (taustavari.HasValue)
            {
                style.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = taustavari.Value });
            }
            return style;
        }
    }
}
