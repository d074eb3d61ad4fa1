using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using KiltaMobiili.CustomControls;
using KiltaMobiili.BasePages;
using KiltaMobiili.Language;
using static Xamarin.Forms.Device;
using Plugin.GoogleAnalytics;
using Plugin.GoogleAnalytics.Abstractions;

namespace KiltaMobiili.Views
{
    public partial class Yhdistystiedot : BaseContentPage
    {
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
            mainGrid.SetBinding(VisualElement.IsVisibleProperty, path: "Henkilo", converter: (IValueConverter)Resources["NullToVisibilityConverter"]);
            CustomLabel userIcon = new CustomLabel()
            {
                HorizontalOptions = LayoutOptions.Center,
                Style = (Style)Resources["BasicIcon"]
            };
            Grid.SetRow(userIcon, 0);
            Grid.SetColumn(userIcon, 0);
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
            emailLink.SetBinding(EmailLink.EmailAddressProperty, path: "Henkilo.Email");
            emailLink.SetBinding(Label.TextProperty, path: "Henkilo.Email");
            emailStack.Children.Add(emailLink);
            llStack.Children.Add(emailStack);
            mainGrid.Children.Add(llStack);
            return mainGrid;
        }
    }
}
