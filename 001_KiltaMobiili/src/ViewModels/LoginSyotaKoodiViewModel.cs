/*
 * Backs the screen where a user types a sign-in code that was sent by email or text message. Each
 * public constructor chains to the private one, which stores the authentication manager and binds
 * LoginCommand to CallDoLogin. The public constructor then fills the contact values and works out
 * which channel rows and headings are visible. When the command fires, DoLogin sends the member
 * number and the typed Koodi to the authentication manager. On success control passes to
 * LoginHelper; on failure Failed is set with a localized message chosen by status code.
 */
using KiltaMobiili.Language;
using KiltaMobiili.AppComponents;
using KiltaMobiili.Asetukset;
using KiltaMobiili.BLL;
using KiltaMobiili.ViewModels;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace KiltaMobiili.ViewModels
{
    /// <summary>
    /// ViewModel for views / login / LoginSyotaKoodi.xaml
    /// </summary>
    public class LoginSyotaKoodiViewModel : ViewModelBase
    {
        private readonly object _kayttaja;
        /// <summary>
        /// Member number passed with the typed code to DoLoginGetResult; both public constructors
        /// set it.
        /// </summary>
        private readonly string _jasennumero;
        private readonly string _webApiUrl;
        /// <summary>
        /// Also passed on to LoginHelper, so the code check and the follow-up login use one manager
        /// instance.
        /// </summary>
        private readonly KiltaAuthenticationManager _authManager;

        private bool tekstiviestivalitys;
        private bool emailvalitys;
        private bool tekstiviestivalitysOtsikko;
        private bool emailvalitysOtsikko;
        private bool valiOtsikko;
        private string email;
        private string puhelinnumero;
        private string virheviesti;
        private string koodi;
        /// <summary>
        /// Set true when the code check fails and cleared on success, so the view can bind its
        /// error state to it.
        /// </summary>
        private bool failed;
        private bool naytaPaluulinkki;

        private Command muokkaaRekisteroitymistaCommand;
        private Command loginCommand;

        /// <summary>
        /// Parametrillinen konstruktori.
        /// </summary>
        /// <param name="kirjautumistiedot">Käyttäjän syöttämät tiedot.</param>
        public LoginSyotaKoodiViewModel(Kirjautumistiedot kirjautumistiedot) :
            this(AsetuksetBase.HaeAsetukset().WebApiUrl, AppComponents.KiltaAuthenticationManager.GetInstance(AsetuksetBase.HaeAsetukset().WebApiUrl))
        {
            // The display state is filled from the entered sign-in details: contact values,
            // channel switches and headings. The member number is sent with the code in DoLogin.
            _jasennumero = kirjautumistiedot.JasenId;
            Kirjautumistiedot = kirjautumistiedot;
            Email = kirjautumistiedot.Sahkoposti;
            Puhelinnumero = kirjautumistiedot.Puhelinnumero;

            // Resetting all four flags raises a change notification for each before the values are
            // recomputed from the contact data below.
            Emailvalitys = false;
            EmailvalitysOtsikko = false;
            Tekstiviestivalitys = false;
            TekstiviestivalitysOtsikko = false;

            // The chained assignment gives each row flag and its heading flag the same value.
            // Example: Email set and Puhelinnumero empty gives Emailvalitys true,
            // Tekstiviestivalitys false and ValiOtsikko false; with both filled, ValiOtsikko
            // becomes true.
            Emailvalitys = EmailvalitysOtsikko = !String.IsNullOrEmpty(Email);
            Tekstiviestivalitys = TekstiviestivalitysOtsikko = !String.IsNullOrEmpty(Puhelinnumero);
            ValiOtsikko = Tekstiviestivalitys && Emailvalitys;
        }

        /// <summary>
        /// Holds the dependencies and the login command. Both public constructors chain here.
        /// </summary>
        private LoginSyotaKoodiViewModel(string webApiUrl, KiltaAuthenticationManager authManager)
        {
            _webApiUrl = webApiUrl;
            _authManager = authManager;
            // Created here, before any public constructor body runs, so every instance has a
            // working LoginCommand; the command calls CallDoLogin, which passes the OAuth setting
            // on.
            LoginCommand = new Command(CallDoLogin);
        }

        /// <summary>
        /// Parametrillinen konstruktori.
        /// </summary>
        /// <param name="jasennumero">Jäsennumero.</param>
        /// <param name="email">Sähköpostiosoite, johon koodi on mahdollisesti lähetetty.</param>
        /// <param name="puhelinnumero">Puhelinnumero, johon koodi onmahdollisesti lähetetty.</param>
        public LoginSyotaKoodiViewModel(string jasennumero, string email, string puhelinnumero, string webApiUrl, KiltaAuthenticationManager authManager) :
            this(webApiUrl, authManager)
        {
            _jasennumero = jasennumero;
            _webApiUrl = webApiUrl;
            _kayttaja = null;
            // Set through the properties so bindings are notified; the visibility flags below are
            // derived from these values, so they must be set first.
            this.Email = email;
            this.Puhelinnumero = puhelinnumero;

            Emailvalitys = false;
            EmailvalitysOtsikko = false;
            Tekstiviestivalitys = false;
            TekstiviestivalitysOtsikko = false;

            Emailvalitys = EmailvalitysOtsikko = !String.IsNullOrEmpty(Email);
            Tekstiviestivalitys = TekstiviestivalitysOtsikko = !String.IsNullOrEmpty(Puhelinnumero);
            ValiOtsikko = Tekstiviestivalitys && Emailvalitys;
        }

        /// <summary>
        /// Onko data alika ladattu?
        /// </summary>
        public bool DataLoaded { get; set; }

        /// <summary>
        /// Käyttäjän syöttämät tiedot.
        /// </summary>
        public Kirjautumistiedot Kirjautumistiedot { get; set; }

        /// <summary>
        /// Tekstiviestivalityksen esitys.
        /// </summary>
        public bool Tekstiviestivalitys
        {
            get { return tekstiviestivalitys; }
            set { tekstiviestivalitys = value; OnPropertyChanged("Tekstiviestivalitys"); }
        }

        /// <summary>
        /// Emailvalityksen esitys.
        /// </summary>
        public bool Emailvalitys
        {
            get { return emailvalitys; }
            set { emailvalitys = value; OnPropertyChanged("Emailvalitys"); }
        }

        /// <summary>
        /// Tekstiviestivalityksen otsikon esitys.
        /// </summary>
        public bool TekstiviestivalitysOtsikko
        {
            get { return tekstiviestivalitysOtsikko; }
            set { tekstiviestivalitysOtsikko = value; OnPropertyChanged("TekstiviestivalitysOtsikko");  }
        }

        /// <summary>
        /// Emailvalityksen otsikon esitys.
        /// </summary>
        public bool EmailvalitysOtsikko
        {
            get { return emailvalitysOtsikko; }
            set { emailvalitysOtsikko = value; OnPropertyChanged("EmailvalitysOtsikko"); }
        }

        /// <summary>
        /// Välin esitys molempien ollessa ladattu.
        /// </summary>
        public bool ValiOtsikko
        {
            get { return valiOtsikko; }
            set { valiOtsikko = value; OnPropertyChanged("ValiOtsikko"); }
        }

        /// <summary>
        /// Sähköpostiosoite.
        /// </summary>
        public string Email
        {
            get { return email; }
            set { email = value; OnPropertyChanged("Email"); }
        }

        /// <summary>
        /// Puhelinnumero.
        /// </summary>
        public string Puhelinnumero
        {
            get { return puhelinnumero; }
            set { puhelinnumero = value; OnPropertyChanged("Puhelinnumero"); }
        }

        /// <summary>
        /// Virheviesti kirjautumisen epäonnistuessa.
        /// </summary>
        public string Virheviesti
        {
            get { return virheviesti; }
            set { virheviesti = value; OnPropertyChanged("Virheviesti"); }
        }

        /// <summary>
        /// Koodi.
        /// </summary>
        public string Koodi
        {
            get { return koodi; }
            set { koodi = value; OnPropertyChanged("Koodi"); }
        }

        /// <summary>
        /// Kun kirjautuminen ei onnistu.
        /// </summary>
        public bool Failed
        {
            get { return failed; }
            set { failed = value; OnPropertyChanged("Failed"); }
        }

        /// <summary>
        /// Paluulinkin esitys.
        /// </summary>
        public bool NaytaPaluulinkki
        {
            get { return naytaPaluulinkki; }
            set { naytaPaluulinkki = value; OnPropertyChanged("NaytaPaluulinkki"); }
        }

        /// <summary>
        /// Komento rekisteröitymisnapille.
        /// </summary>
        public Command MuokkaaRekisteroitymistaCommand
        {
            get { return muokkaaRekisteroitymistaCommand; }
            // Changing the command also raises NaytaPaluulinkki, so a view showing the return link
            // re-reads that flag whenever a new command is assigned.
            set { muokkaaRekisteroitymistaCommand = value; OnPropertyChanged("MuokkaaRekisteroitymistaCommand"); OnPropertyChanged("NaytaPaluulinkki"); }
        }

        /// <summary>
        /// Komento login nappille.
        /// </summary>
        public Command LoginCommand
        {
            get { return loginCommand; }
            set { loginCommand = value; OnPropertyChanged("LoginCommand"); }
        }

        /// <summary>
        /// Bridges the parameterless Command callback to the awaitable DoLogin, reading the
        /// OAuthLoginInUse flag from settings at the moment of the tap.
        /// </summary>
        public async void CallDoLogin()
        {
            await DoLogin(Asetukset.OAuthLoginInUse);
        }
        /// <summary>
        /// Suorittaa kirjautumisen.
        /// </summary>
        public async Task DoLogin(bool oAuthLoginInUse = false)
        {
            // IsBusy is raised before the network call and lowered after either branch, so the
            // view can block input while the code is checked.
            IsBusy = true;
            // The member number fixed at construction is paired with whatever code is in Koodi at
            // this moment; the OAuth flag is forwarded unchanged.
            ApiResult<Taho> apiResult = await _authManager.DoLoginGetResult(_jasennumero, Koodi, oAuthLoginInUse);
            if (apiResult.StatusOk)
            {
                // Earlier failure state is cleared before the follow-up login, so a retry after a
                // wrong code hides the old message.
                Failed = false;
                Virheviesti = null;
                // LoginHelper receives the settings and the same authentication manager and
                // performs the rest of the sign-in; DoLogin waits for it before clearing IsBusy.
                LoginHelper loginHelper = new LoginHelper(Asetukset, _authManager);
                await loginHelper.DoLogin();
            }
            else
            {
                Failed = true;
                // The message depends only on the status code, not on StatusOk;
                // GetLoginErrorMessage holds the mapping.
                Virheviesti = GetLoginErrorMessage(apiResult.StatusCode);
            }
            IsBusy = false;
        }

        /// <summary>
        /// Palauttaa virheilmoituksen login ongelmatapauksiin. Tänne voidaan jatkossa aina lisätä
        /// uusi tapaus.
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        private string GetLoginErrorMessage(ApiResultStatusCode code)
        {
            // Example: JasenyysPaattynyt gives the ended-membership message, Ok gives null so no
            // text is shown, and any other code, including ones added later to the enum, falls to
            // the generic sign-in failure message.
            switch (code)
            {
                case ApiResultStatusCode.Ok:
                    return null;
                case ApiResultStatusCode.JasenyysPaattynyt:
                    return LanguageManager.Messages.KirjautuminenEpaonnistuiJasenyysPaattynyt;
                default:
                    return LanguageManager.Messages.KirjautuminenEpaonnistui;
            }
        }
    }
}
