/*
 * Starts each brand's Android head through Harness and checks what the launched app picked: its
 * activity, package name, settings class and login page, and the renderers registered for labels
 * and web links. The language tests pass a culture string to the start, may save a language with
 * PersistentSettings on the app thread, and then restart on the same device so the saved value is
 * there at start-up. The asserted culture combines the chosen language with the phone's region, or
 * with the language's own region when the phone's culture has none.
 */
using System.Globalization;
using System.Threading.Tasks;
using KiltaMobiili.Asetukset;
using KiltaMobiili.Language;
using KiltaMobiili.Settings;
using Xunit;

namespace Tests
{
    /// <summary>The Android heads start from their launcher on the phone stand-in and show the brand's
    /// login page; the app picks its settings, language and culture.</summary>
    public class HeadTests
    {
        /// <summary>
        /// The Evdanor head sets the activity's static mainActivity, reports its package name and
        /// app version, and makes AsetuksetEvdanor the settings object that
        /// AsetuksetBase.HaeAsetukset returns.
        /// </summary>
        [Fact]
        public async Task EvdanorStartsOnItsLoginPage()
        {
            var phone = await Harness.StartEvdanor();

            Assert.NotNull(Evdanor.Droid.MainActivity.mainActivity);
            Assert.Equal("fi.britefen.mobiilikortti.evdanor", phone.PackageName);
            Assert.Equal("1.0.0.0", KiltaMobiili.App.AppVersion);
            Assert.IsType<Evdanor.Asetukset.AsetuksetEvdanor>(AsetuksetBase.HaeAsetukset());
            phone.WaitForPage("LoginKirjautuminenEvdanor");

            // Typing and tapping reach the page's view model: without a password it refuses.
            phone.Type("txtUsername", Harness.EvdanorJasennumero);
            // A member number alone is enough for the button to be tapped; the refusal text is
            // read from LanguageManager.Messages, so the check follows whichever language is
            // active.
            phone.TapWhenEnabled("btnKirjaudu");
            phone.WaitFor(LanguageManager.Messages.SalasanaPakollinen);
            Assert.Empty(phone.Errors);
        }

        [Fact]
        public async Task GarvivelStartsOnItsLoginPage()
        {
            var phone = await Harness.StartGarvivel();

            Assert.NotNull(Garvivel.Droid.MainActivity.mainActivity);
            Assert.Equal("fi.britefen.mobiilikortti.garvivel", phone.PackageName);
            Assert.IsType<Garvivel.Asetukset.AsetuksetGarvivel>(AsetuksetBase.HaeAsetukset());
            phone.WaitForPage("LoginGarvivel");

            // The member's details go to the server, which sends a code; the code page shows the number.
            phone.Type("txtJasennumero", Harness.GarvivelJasennumero);
            phone.Type("txtSukunimi", Harness.GarvivelSukunimi);
            phone.Pick("dtpSyntymaaika", Harness.GarvivelSyntymaaika);
            // Sending the details makes the server create a one-time code, which Harness exposes
            // as LastCode; the code page then shows the member's phone number from the server.
            phone.TapWhenEnabled("btnLogin");
            phone.WaitForPage("SyotaKoodi");
            phone.WaitFor("+358 40 200 2010");
            Assert.NotNull(Harness.LastCode);
            Assert.Empty(phone.Errors);
        }

        [Fact]
        public async Task ThePhonesLanguageWhenNoneIsSaved()
        {
            // No language is saved on a fresh device, so the phone's sv-FI gives Swedish and the
            // culture stays as the phone set it.
            var phone = await Harness.StartEvdanor("sv-FI");
            phone.WaitForPage("LoginKirjautuminenEvdanor");
            Assert.Equal("sv", LanguageManager.SelectedLanguage.Value);
            Assert.Equal("sv-FI", CultureInfo.DefaultThreadCurrentCulture.Name);
        }

        [Fact]
        public async Task TheSavedLanguageComesBeforeThePhones()
        {
            var phone = await Harness.StartEvdanor("fi-FI");
            // The setting is written on the app thread; the sameDevice restart keeps the device's
            // preferences, so the next start reads it.
            phone.Invoke(() => PersistentSettings.SelectedLanguage = Kieli.Englanti.Value);

            phone = await Harness.StartEvdanor("sv-FI", sameDevice: true);
            phone.WaitForPage("LoginKirjautuminenEvdanor");
            Assert.Equal("en", LanguageManager.SelectedLanguage.Value);
            // The saved English wins over the phone's Swedish, and the culture joins it with the
            // phone's region FI, giving en-FI.
            Assert.Equal("en-FI", CultureInfo.DefaultThreadCurrentCulture.Name);
        }

        [Fact]
        public async Task ThePhonesLanguageWhenTheSavedOneIsNoLongerSupported()
        {
            // Garvivel offers Finnish and English only.
            var phone = await Harness.StartGarvivel("fi-FI");
            // Swedish is saved here, but the comment above says Garvivel does not offer it.
            phone.Invoke(() => PersistentSettings.SelectedLanguage = Kieli.Ruotsi.Value);

            phone = await Harness.StartGarvivel("en-GB", sameDevice: true);
            phone.WaitForPage("LoginGarvivel");
            // The saved Swedish is passed over, so the phone's en-GB decides: English, with the
            // phone's culture unchanged and English labels on the login page.
            Assert.Equal("en", LanguageManager.SelectedLanguage.Value);
            Assert.Equal("en-GB", CultureInfo.DefaultThreadCurrentCulture.Name);
            phone.WaitFor("Membership number");
        }

        [Fact]
        public async Task TheFirstSupportedLanguageWhenThePhonesIsNotSupported()
        {
            // Garvivel offers Finnish and English only.
            var phone = await Harness.StartGarvivel("sv-SE");
            phone.WaitForPage("LoginGarvivel");
            // Neither a saved language nor the phone's Swedish applies, so the first supported
            // language, Finnish, is chosen and joined with the phone's region SE.
            Assert.Equal("fi", LanguageManager.SelectedLanguage.Value);
            Assert.Equal("fi-SE", CultureInfo.DefaultThreadCurrentCulture.Name);
            phone.WaitFor("Jäsennumero");
        }

        [Fact]
        public async Task Evdanor_LabelsAndWebLinksGetTheirOwnRenderers()
        {
            var phone = await Harness.StartEvdanor();
            phone.WaitForPage("LoginKirjautuminenEvdanor");

            // A label gets OwnLabelRenderer (the brand's default fonts), a web link WebLinkRenderer.
            var renderer = (System.Type element) => phone.Invoke(() => Xamarin.Forms.Internals.Registrar.Registered.GetHandlerType(element));
            Assert.Equal(typeof(KiltaMobiili.Droid.ExportRenderers.OwnLabelRenderer), renderer(typeof(Xamarin.Forms.Label)));
            Assert.Equal(typeof(KiltaMobiili.Droid.ExportRenderers.WebLinkRenderer), renderer(typeof(KiltaMobiili.CustomControls.WebLink)));
            Assert.Empty(phone.Errors);
        }

        [Fact]
        public async Task TheLanguagesOwnRegionWhenThePhoneHasNone()
        {
            var phone = await Harness.StartGarvivel("en");
            phone.WaitForPage("LoginGarvivel");
            Assert.Equal("en", LanguageManager.SelectedLanguage.Value);
            // The culture "en" carries no region, so the chosen English gets its own default
            // region, giving en-US.
            Assert.Equal("en-US", CultureInfo.DefaultThreadCurrentCulture.Name);
            phone.WaitFor("Membership number");
        }
    }
}
