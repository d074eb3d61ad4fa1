/*
 * Lets one page class serve every level of the materials tree. Tapping a type or subtype pushes a
 * new Materiaalit whose MateriaalitViewModel is built from that item's children and name. A
 * material with a link opens through UiUtils. Any other material is downloaded through
 * TiedostoWebRepository and handed to FileUtility.ViewFile, with an app-store offer when no app
 * can open it. Each page calls LataaMateriaalit on its first authenticated appearance, whichever
 * level it shows.
 */
using System;
using KiltaMobiili.AppComponents;
using KiltaMobiili.BasePages;
using KiltaMobiili.BLL;
using KiltaMobiili.CustomControls;
using KiltaMobiili.Language;
using KiltaMobiili.ViewModels;
using KiltaMobiili.WebApi;
using Xamarin.Forms;

namespace KiltaMobiili.Views
{
    /// <summary>
    /// Materiaalit kolmessa tasossa: materiaalilajit, niiden alilajit ja materiaalit. Lajin tai
    /// alilajin napautus avaa seuraavan tason samalla sivulla; materiaali avataan linkkinä tai
    /// ladataan ja näytetään puhelimen sovelluksella. Ilman näkymämallia (null) sivu hakee lajit
    /// palvelimelta.
    /// </summary>
    public class Materiaalit : BaseContentPage
    {
        private readonly MateriaalitViewModel viewModel;

        public Materiaalit(MateriaalitViewModel viewModel)
        {
            // A null argument gives the parameterless view model used for the top level.
            this.viewModel = viewModel ?? new MateriaalitViewModel();
            BindingContext = this.viewModel;
            // Bound rather than copied, so the title follows the view model's Title.
            this.SetBinding(TitleProperty, nameof(MateriaalitViewModel.Title));
            BackgroundColor = Asetukset.Tyyli.KorttinakymanTaustavari;

            var lblVirhe = new Label { Margin = new Thickness(10, 25, 10, 10), HorizontalTextAlignment = TextAlignment.Center };
            lblVirhe.SetBinding(Label.TextProperty, nameof(MateriaalitViewModel.Virheviesti));
            lblVirhe.SetBinding(IsVisibleProperty, nameof(MateriaalitViewModel.IsError));

            var lstMateriaalit = new StackLayoutList { Spacing = 6, ItemTemplate = new DataTemplate(LuoRivi) };
            // Each item in NaytettavaMateriaalit must be a MateriaaliViewModel, or this cast
            // throws when tapped.
            lstMateriaalit.Tapped += async (s, e) => await Avaa((MateriaaliViewModel)e.Item);
            lstMateriaalit.SetBinding(StackLayoutList.ItemsSourceProperty, nameof(MateriaalitViewModel.NaytettavaMateriaalit));

            var activityIndicator = new ActivityIndicator { VerticalOptions = LayoutOptions.Center, Color = Asetukset.Tyyli.ActivityIndicatorVari };
            // These bind to the view model's IsBusy, which LataaJaNayta sets directly, so the
            // indicator also shows during a file download.
            activityIndicator.SetBinding(ActivityIndicator.IsRunningProperty, nameof(MateriaalitViewModel.IsBusy));
            activityIndicator.SetBinding(IsVisibleProperty, nameof(MateriaalitViewModel.IsBusy));

            Content = new Grid
            {
                Children =
                {
                    new ScrollView { Content = new StackLayout { Padding = new Thickness(6), Children = { lblVirhe, lstMateriaalit } } },
                    activityIndicator
                }
            };
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // ContentCreated is set before loading, so returning from a child level does not load
            // again. A failed authentication check leaves it false, so a later appearance retries.
            if (!ContentCreated && CheckAuthentication())
            {
                ContentCreated = true;
                // Called without await, since this OnAppearing is synchronous.
                viewModel.LataaMateriaalit();
            }
        }

        /// <summary>
        /// Laji ja alilaji avaavat seuraavan tason; materiaali avautuu linkkinä tai tiedostona.
        /// </summary>
        private async System.Threading.Tasks.Task Avaa(MateriaaliViewModel item)
        {
            // Case order matters: the guarded Materiaali case must come before the plain one, or
            // every material would be downloaded. A Linkki of null or "" fails the guard and falls
            // through to the download. A Root of any other type matches no case, and the tap does
            // nothing.
            switch (item.Root)
            {
                case Materiaalilaji laji:
                    // A null Alilajit becomes an empty array, so the child page gets an empty list
                    // instead of null; Materiaalit is handled the same way below.
                    await Navigation.PushAsync(new Materiaalit(new MateriaalitViewModel(laji.Alilajit ?? new Materiaalialilaji[0], laji.Nimi)));
                    break;
                case Materiaalialilaji alilaji:
                    await Navigation.PushAsync(new Materiaalit(new MateriaalitViewModel(alilaji.Materiaalit ?? new Materiaali[0], alilaji.Nimi)));
                    break;
                case Materiaali materiaali when !string.IsNullOrEmpty(materiaali.Linkki):
                    await UiUtils.OpenUriAsync(materiaali.Linkki);
                    break;
                case Materiaali materiaali:
                    await LataaJaNayta(materiaali);
                    break;
            }
        }

        /// <summary>
        /// Lataa materiaalin tiedoston ja avaa sen; jos puhelimessa ei ole sovellusta tiedostolle,
        /// tarjotaan sovelluskauppaa.
        /// </summary>
        private async System.Threading.Tasks.Task LataaJaNayta(Materiaali materiaali)
        {
            // Busy is cleared straight after the download, before any alert, so the indicator is
            // gone while the dialogs show.
            viewModel.IsBusy = true;
            var tiedosto = await new TiedostoWebRepository(Asetukset.WebApiUrl, KiltaAuthenticationManager.AuthenticationToken).GetFile(materiaali);
            viewModel.IsBusy = false;

            // Missing data is treated as a failed download and reported with a generic error.
            if (tiedosto.Data == null)
            {
                await DisplayAlert(LanguageManager.Labels.ToimintoEpaonnistui, LanguageManager.Messages.TapahtuiTuntematonVirhe, LanguageManager.Labels.Sulje);
                return;
            }

            // A false result means no app on the phone opened the file.
            if (!FileUtility.ViewFile(tiedosto))
            {
                // The null-conditional keeps tyyppi null when no extension is returned, so ToUpper
                // is never called on null.
                var tyyppi = FileUtility.GetFileExtension(tiedosto.Filename)?.ToUpper();
                // DisplayAlert with two buttons returns true only when MeneSovelluskauppaan is
                // chosen.
                if (await DisplayAlert(LanguageManager.Messages.Huomio, string.Format(LanguageManager.Messages.EiSovellustaMimelle, tyyppi), LanguageManager.Messages.MeneSovelluskauppaan, LanguageManager.Labels.Cancel))
                {
                    FileUtility.LaunchStore(tyyppi);
                }
            }
        }

        /// <summary>
        /// Rivi: kuvake (kansio tai tiedosto), nimi ja koko (linkin osoite).
        /// </summary>
        private View LuoRivi()
        {
            var icon = new CustomLabel { HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center, TextColor = Asetukset.Tyyli.IkoniVari, Style = Styles.IconStyle };
            icon.SetBinding(Label.TextProperty, nameof(MateriaaliViewModel.Icon));
            var lblNimi = new Label { Style = Styles.BoldBasicTextStyle };
            lblNimi.SetBinding(Label.TextProperty, nameof(MateriaaliViewModel.Nimi));
            var lblKoko = new Label { Style = Styles.SmallListHeaderStyle };
            lblKoko.SetBinding(Label.TextProperty, nameof(MateriaaliViewModel.Koko));

            var tiedot = new StackLayout { Spacing = 1, Children = { lblNimi, lblKoko } };
            Grid.SetColumn(tiedot, 1);
            var rivi = new Grid
            {
                ColumnDefinitions = { new ColumnDefinition { Width = new GridLength(16, GridUnitType.Star) }, new ColumnDefinition { Width = new GridLength(84, GridUnitType.Star) } },
                Children = { icon, tiedot }
            };
            return new Grid { Style = Styles.CardOuterStyle, Children = { new StackLayout { Style = Styles.CardMainStyle, Children = { rivi } } } };
        }
    }
}
