/*
 * Edits the logged-in member's contact details on a copy. The user data is cloned into a new Taho,
 * the extra fields are copied item by item, and a TahoViewModel over the copy is the
 * BindingContext the entries bind to. Fields named in EiMuokattavatJasentiedot are disabled and
 * get no validators. Saving validates, checks the network, lets a subclass write its extra fields,
 * sends the copy to the web API and reloads the user data before confirming and closing.
 * Subclasses extend the page through AsetaExtraContent, AsetaLisakenttienData and
 * LuoValidaattorit, and can find the separator by the name lineExtra.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using KiltaMobiili.AppComponents;
using KiltaMobiili.AppComponents.Validation;
using KiltaMobiili.BasePages;
using KiltaMobiili.BLL;
using KiltaMobiili.Language;
using KiltaMobiili.ViewModels;
using KiltaMobiili.WebApi;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace KiltaMobiili.Views
{
    /// <summary>
    /// Jäsenen yhteystietojen muokkaus. Muokataan kopiota käyttäjän tiedoista; tallennus lähettää
    /// sen web API:lle ja lataa sitten käyttäjän tiedot uudelleen, joten omat tiedot näyttävät
    /// muutoksen. Kenttä on lukittu, kun asetus (EiMuokattavatJasentiedot, matkapuhelimen osalta
    /// JasenenMatkapuhelinnumeronMuokkausKaytossa) ei salli sen muokkausta.
    /// </summary>
    public class JasentiedotEdit : BaseContentPage
    {
        /// <summary>
        /// Näytettävän jäsenen tiedot (ladataan uudelleen tallennuksen jälkeen).
        /// </summary>
        protected TahoViewModel viewModel;

        /// <summary>
        /// Muokattava kopio jäsenen tiedoista.
        /// </summary>
        protected TahoViewModel editViewModel;

        /// <summary>
        /// Created in the constructor just before LuoValidaattorit fills it; only validators of
        /// enabled entries are added.
        /// </summary>
        protected ValidationManager validationManager;

        /// <summary>
        /// The Taho that is sent to Save; editViewModel is built over this same object.
        /// </summary>
        private readonly Taho muokattava;

        private readonly Entry txtPostiosoite;
        private readonly Entry txtPostinumero;
        private readonly Entry txtPostitoimipaikka;
        private readonly Entry txtPuhelin;
        private readonly Entry txtMatkapuhelin;
        private readonly Entry txtEmail;
        private readonly Entry txtEmail2;
        private readonly StackLayout lineExtra;
        private readonly StackLayout ExtraContent;
        private readonly Label lblVirhe;
        private readonly Button btnTallenna;

        /// <summary>
        /// Order matters here. The entries are created and locked first, then come the layout, the
        /// name scope and AsetaExtraContent, and the validators come last, so they see the final
        /// IsEnabled values.
        /// </summary>
        public JasentiedotEdit(TahoViewModel viewModel)
        {
            this.viewModel = viewModel;
            Title = LanguageManager.Labels.OmienTietojenMuokkaaminen;

            var lm = LanguageManager.Labels;
            var kayttaja = KiltaAuthenticationManager.UserData;

            muokattava = new Taho();
            KiltaAuthenticationManager.CloneTaho(muokattava, kayttaja);
            // Own copies of the extra fields, so edits stay off the user data until saved.
            muokattava.Lisakentat = (kayttaja.Lisakentat ?? Enumerable.Empty<FieldValue>())
                .Select(x => new FieldValue(x.Key, x.Value, x.TahoId) { Id = x.Id })
                .ToList();
            // A null Lisakentat on the user becomes an empty list on the copy.
            editViewModel = new TahoViewModel(muokattava, Asetukset);
            BindingContext = editViewModel;

            var lblNimi = new Label { Style = Styles.BoldBasicTextStyle, Text = kayttaja.KokoNimi };
            var lblJasennumero = new Label { Style = Styles.BoldBasicTextStyle, Text = kayttaja.Jasentunniste };
            var lblNimenPaivitys = new Label { Style = Styles.SmallListHeaderStyle, Text = LanguageManager.Messages.InfoNimenPaivitys };

            // Each entry binds by name to a property of editViewModel. Entry.Text binds two-way by
            // default, so typing writes back to editViewModel.
            txtPostiosoite = LuoKentta(nameof(TahoViewModel.Postiosoite), MuokattavaJasentieto.Osoite);
            txtPostinumero = LuoKentta(nameof(TahoViewModel.Postinumero), MuokattavaJasentieto.Osoite, Keyboard.Numeric);
            txtPostitoimipaikka = LuoKentta(nameof(TahoViewModel.Postitoimipaikka), MuokattavaJasentieto.Osoite);
            txtPuhelin = LuoKentta(nameof(TahoViewModel.Puhelin), MuokattavaJasentieto.Puhelin, Keyboard.Telephone);
            txtMatkapuhelin = LuoKentta(nameof(TahoViewModel.Matkapuhelin), MuokattavaJasentieto.Matkapuhelin, Keyboard.Telephone);
            // The mobile number is editable only when it is not locked and
            // JasenenMatkapuhelinnumeronMuokkausKaytossa is on.
            txtMatkapuhelin.IsEnabled = txtMatkapuhelin.IsEnabled && Asetukset.JasenenMatkapuhelinnumeronMuokkausKaytossa;
            txtEmail = LuoKentta(nameof(TahoViewModel.Email), MuokattavaJasentieto.Email, Keyboard.Email);
            txtEmail2 = LuoKentta(nameof(TahoViewModel.Email2), MuokattavaJasentieto.Email2, Keyboard.Email);

            var lomake = new StackLayout
            {
                Style = (Style)Application.Current.Resources["MainLayout"],
                Children =
                {
                    Otsikko(lm.Nimi), lblNimi,
                    Otsikko(lm.Jasennumero), lblJasennumero,
                    lblNimenPaivitys,
                    Otsikko(lm.Postiosoite), txtPostiosoite,
                    Otsikko(lm.Postinumero), txtPostinumero,
                    Otsikko(lm.Postitoimipaikka), txtPostitoimipaikka,
                    Otsikko(Asetukset.Tekstit.PuhelinOtsikko), txtPuhelin,
                    Otsikko(Asetukset.Tekstit.MatkapuhelinOtsikko), txtMatkapuhelin,
                    Otsikko(lm.Email), txtEmail,
                }
            };
            // txtEmail2 is always created and bound but is shown only with Email2Kaytossa; its
            // format check is added under the same setting.
            if (Asetukset.Email2Kaytossa)
            {
                lomake.Children.Add(Otsikko(lm.Email2));
                lomake.Children.Add(txtEmail2);
            }

            // Separator and extra fields of a brand (AsetaExtraContent); both hidden until used.
            lineExtra = new StackLayout { HeightRequest = 1, BackgroundColor = Color.LightGray, IsVisible = false };
            // Nothing in this class makes the separator or ExtraContent visible; an
            // AsetaExtraContent override has to.
            ExtraContent = new StackLayout { IsVisible = false };
            lomake.Children.Add(lineExtra);
            lomake.Children.Add(ExtraContent);

            lblVirhe = new Label { TextColor = Color.Red, IsVisible = false };
            btnTallenna = new Button { Text = lm.Tallenna, Style = (Style)Application.Current.Resources["OrderButton"] };
            btnTallenna.Clicked += BtnTallenna_Clicked;
            lomake.Children.Add(lblVirhe);
            lomake.Children.Add(btnTallenna);

            var activityIndicator = new ActivityIndicator { VerticalOptions = LayoutOptions.Center, Color = Asetukset.Tyyli.ActivityIndicatorVari };
            activityIndicator.SetBinding(ActivityIndicator.IsRunningProperty, nameof(IsBusy));
            // IsBusy resolves on editViewModel, the BindingContext, which is what the save sets.
            activityIndicator.SetBinding(IsVisibleProperty, nameof(IsBusy));

            Content = new Grid { Children = { new ScrollView { Content = lomake }, activityIndicator } };

            // Subclasses look the separator up by name.
            var nimet = new NameScope();
            NameScope.SetNameScope(this, nimet);
            ((INameScope)nimet).RegisterName("lineExtra", lineExtra);

            // This is a virtual call from the constructor. An override runs before its own class's
            // constructor body, so any fields assigned in that body are still unset at this point.
            AsetaExtraContent(ExtraContent);

            validationManager = new ValidationManager();
            // LuoValidaattorit is likewise virtual and is called last, after ExtraContent exists,
            // so an override can validate the extra fields too.
            LuoValidaattorit();
        }

        /// <summary>
        /// Pakolliset kentät (osoite ja sähköposti, ellei asetus EiPakollinenJasentieto vapauta niitä)
        /// ja sähköpostien muoto; lukitut kentät jätetään tarkistamatta.
        /// </summary>
        protected virtual void LuoValidaattorit()
        {
            var lm = LanguageManager.Labels;
            var eiPakolliset = Asetukset.EiPakollinenJasentieto.ToList();

            if (!eiPakolliset.Contains(Jasentieto.Osoite))
            {
                LisaaPakollinen(txtPostiosoite, lm.Postiosoite);
                LisaaPakollinen(txtPostinumero, lm.Postinumero);
                LisaaPakollinen(txtPostitoimipaikka, lm.Postitoimipaikka);
            }

            // Listing either Email or Sahkoposti as exempt frees the email field from being
            // required.
            if (!eiPakolliset.Contains(Jasentieto.Email) && !eiPakolliset.Contains(Jasentieto.Sahkoposti))
            {
                LisaaPakollinen(txtEmail, lm.Email);
            }
            // The format check is added whether or not the email is required.
            LisaaValidaattori(txtEmail, ValidatorBuilder.GetEmailFormatEntryValidator(txtEmail, lm.Email, false));

            if (Asetukset.Email2Kaytossa)
            {
                LisaaValidaattori(txtEmail2, ValidatorBuilder.GetEmailFormatEntryValidator(txtEmail2, lm.Email2, false));
            }
        }

        /// <summary>
        /// Brändin lisäkentät lomakkeen loppuun.
        /// </summary>
        protected virtual void AsetaExtraContent(StackLayout container)
        {
        }

        /// <summary>
        /// Siirtää lisäkenttien arvot muokattavaan kopioon (editViewModel.Lisakentat) ennen tallennusta.
        /// </summary>
        protected virtual void AsetaLisakenttienData()
        {
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            if (!CheckAuthentication())
            {
                DenyAccess();
            }
        }

        private async void BtnTallenna_Clicked(object sender, EventArgs e)
        {
            // An earlier save error is hidden at the start of each attempt.
            lblVirhe.IsVisible = false;

            if (!validationManager.Validate())
            {
                // ValidationManager näyttää epäonnistuneiden tarkistusten viestit.
                return;
            }

            // The network is checked after validation, so field errors appear even offline.
            if (!NetworkHelper.IsConnectionAvailable())
            {
                NaytaVirhe(LanguageManager.Messages.TietojenTallentaminenEiOnnistuEiVerkkoyhteytta);
                return;
            }

            // Subclasses copy their extra values into the copy here, before it is sent.
            AsetaLisakenttienData();

            // The button stays disabled while saving so the copy is not sent twice. The finally
            // block re-enables it, including after the early return on a failed save.
            btnTallenna.IsEnabled = false;
            editViewModel.IsBusy = true;
            try
            {
                var result = await new TahoWebRepository(Asetukset.WebApiUrl, KiltaAuthenticationManager.AuthenticationToken).Save(muokattava);
                // On failure nothing is reloaded and the page stays open with its edits.
                if (!result.StatusOk)
                {
                    NaytaVirhe(LanguageManager.Messages.TietojenTallennusEpaonnistui);
                    return;
                }

                // The saved data is read back from the server, so every view of the user shows it.
                if (viewModel != null)
                {
                    await viewModel.ReloadUserData();
                }
                else
                {
                    await KiltaAuthenticationManager.ReloadUserData();
                }
            }
            finally
            {
                editViewModel.IsBusy = false;
                btnTallenna.IsEnabled = true;
            }

            // Reached only after a successful save and reload.
            await DisplayAlert(Asetukset.Tekstit.OmatTiedotOtsikkoTeksti, Asetukset.Tekstit.OmatTiedotTallennettuViesti, LanguageManager.Labels.Ok);
            await Navigation.PopAsync();
        }

        private void NaytaVirhe(string viesti)
        {
            lblVirhe.Text = viesti;
            lblVirhe.IsVisible = true;
        }

        private Entry LuoKentta(string polku, MuokattavaJasentieto tieto, Keyboard keyboard = null)
        {
            // A null keyboard becomes the default, and a field listed in EiMuokattavatJasentiedot
            // is created disabled.
            var entry = new Entry { Keyboard = keyboard ?? Keyboard.Default, IsEnabled = !Asetukset.EiMuokattavatJasentiedot.Contains(tieto) };
            entry.SetBinding(Entry.TextProperty, polku);
            return entry;
        }

        private static Label Otsikko(string teksti)
        {
            return new Label { Style = Styles.SmallListHeaderStyle, Text = teksti };
        }

        private void LisaaPakollinen(Entry entry, string kentanNimi)
        {
            // Required checks also go through LisaaValidaattori, so they too skip locked entries.
            LisaaValidaattori(entry, ValidatorBuilder.GetRequiredEntryValidator(entry, kentanNimi, true));
        }

        /// <summary>
        /// Lisää tarkistuksen muokattavalle kentälle.
        /// </summary>
        private void LisaaValidaattori(Entry entry, FieldValidator validaattori)
        {
            // Disabled entries get no check, so a locked empty field cannot block saving.
            if (entry.IsEnabled)
            {
                validationManager.AddFieldValidator(validaattori);
            }
        }
    }
}
