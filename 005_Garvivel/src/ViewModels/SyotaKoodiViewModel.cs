/*
 * Backs the login-code entry page in two modes. In registration, the user object is given and a
 * back link is available at once. In plain login, membership number, birth date and surname are
 * given, and LoadData fetches the stored user to show its phone number. DoLogin sends the
 * membership number with the entered code to the authentication manager. On success it runs the
 * shared post-login setup and pushes the front page; otherwise it sets Failed and a localized
 * error text. Failed, Koodi, Virheviesti and the return command raise change notifications for
 * binding.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using KiltaMobiili;
using KiltaMobiili.AppComponents;
using KiltaMobiili.Asetukset;
using KiltaMobiili.BLL;
using KiltaMobiili.Language;
using KiltaMobiili.ViewModels;
using KiltaMobiili.WebApi;
using Garvivel.AppComponents;
using Garvivel.BLL;
using Garvivel.Language;
using Garvivel.Views;
using Garvivel.WebApi;
using Xamarin.Forms;

namespace Garvivel.ViewModels
{
    /// <summary>
    /// ViewModel koodin syöttämiseen. Viewmodel sisältää kaksi sisällöllistä skenaariota:
    /// 1) Rekisteröinnin yhteydessä (MobiilikorttiKayttaja on annettu konstruktorissa
    /// 2) "pelkkä" kirjautuminen
    /// 
    /// </summary>
    public class SyotaKoodiViewModel : ViewModelBase
    {
        /// <summary>
        /// Not readonly because LoadData replaces it with the server's copy. That changes
        /// Puhelinnumero and the user handed to the registration page.
        /// </summary>
        private MobiilikorttiKayttaja _kayttaja;
        private readonly string _jasennumero;
        private readonly DateTime _syntymaaika;
        private readonly string _sukunimi;
        private readonly string _webApiUrl;
        private readonly KiltaAuthenticationManager _authManager;
        private Command _muokkaaRekisteroitymistaCommand;

        private bool _failed;
        private string _koodi;
        private string _virheviesti;

        /// <summary>
        /// Shared setup for both public constructors; LoginCommand exists from construction so the
        /// page can bind to it.
        /// </summary>
        private SyotaKoodiViewModel(string webApiUrl, KiltaAuthenticationManager authManager)
        {
            _webApiUrl = webApiUrl;
            _authManager = authManager;

            LoginCommand = new Command(DoLogin);
        }

        public SyotaKoodiViewModel(string jasennumero, DateTime syntymaaika, string sukunimi, string webApiUrl, KiltaAuthenticationManager authManager) : this(webApiUrl, authManager)
        {
            _jasennumero = jasennumero;
            _syntymaaika = syntymaaika;
            _sukunimi = sukunimi;

            // A partial user built from the entered details gives DoLogin a membership number even
            // when LoadData has not run or has failed.
            _kayttaja = new MobiilikorttiKayttaja {Jasennumero = jasennumero, Syntymaaika = syntymaaika, Sukunimi = sukunimi};
        }

        /// <summary>
        /// Registration mode: the back link just pops the current page and nothing has to be
        /// loaded, so DataLoaded starts true.
        /// </summary>
        public SyotaKoodiViewModel(MobiilikorttiKayttaja kayttaja, string webApiUrl, KiltaAuthenticationManager authManager) : this(webApiUrl, authManager)
        {
            _kayttaja = kayttaja;
            MuokkaaRekisteroitymistaCommand = new Command(NavigateBack);
            DataLoaded = true;
        }

        public Command LoginCommand { get; }

        public bool Failed
        {
            get { return _failed; }
            set
            {
                _failed = value;
                OnPropertyChanged("Failed");
            }
        }

        /// <summary>
        /// Plain auto-property with no change notification; in this class only the registration
        /// constructor sets it.
        /// </summary>
        public bool DataLoaded { get; set; }

        /// <summary>
        /// Reads through _kayttaja, so the view sees a new number only because LoadData raises the
        /// notification explicitly.
        /// </summary>
        public string Puhelinnumero
        {
            get => _kayttaja.Puhelinnumero;
        }

        public string Koodi
        {
            get { return _koodi; }
            set
            {
                _koodi = value;
                OnPropertyChanged("Koodi");
            }
        }

        public string Virheviesti
        {
            get { return _virheviesti; }
            set {
                _virheviesti = value;
                OnPropertyChanged("Virheviesti");
            }
        }

        public Command MuokkaaRekisteroitymistaCommand
        {
            get { return _muokkaaRekisteroitymistaCommand; }
            set
            {
                _muokkaaRekisteroitymistaCommand = value;
                OnPropertyChanged("MuokkaaRekisteroitymistaCommand");
                // NaytaPaluulinkki is derived from this command, so its change is announced here
                // too; a null command hides the link.
                OnPropertyChanged("NaytaPaluulinkki");
            }
        }

        public bool NaytaPaluulinkki { get => MuokkaaRekisteroitymistaCommand != null; }

        /// <summary>
        /// Pops through the navigation of the last page on the main page's stack, the page
        /// currently on top.
        /// </summary>
        private async void NavigateBack()
        {
            await Application.Current.MainPage.Navigation.NavigationStack.Last().Navigation.PopAsync();
        }

        private async void SiirryRekisteroitymiseen()
        {                       
            await Application.Current.MainPage.Navigation.NavigationStack.Last().Navigation.PushAsync(new RegisterGarvivel(_kayttaja));
        }

        /// <summary>
        /// Looks the user up by the constructor's membership number, birth date and surname. On
        /// success, the returned user replaces the local one, errors are cleared, and the back link
        /// becomes a command that opens registration with that user. On failure, the generic
        /// data-fetch error is shown. IsBusy is set for the duration of the request.
        /// </summary>
        public async Task LoadData()
        {
            IsBusy = true;

            var garvivelUserWebRepository = new GarvivelUserWebRepository(_webApiUrl, _authManager.AuthenticationToken);
            var response = await garvivelUserWebRepository.Get(_jasennumero, _syntymaaika, _sukunimi);

            if (response.StatusOk)
            {
                _kayttaja = response.Result;
                OnPropertyChanged("Puhelinnumero");
                Failed = false;
                Virheviesti = null;
                MuokkaaRekisteroitymistaCommand = new Command(SiirryRekisteroitymiseen);
            }
            else
            {
                Failed = true;
                Virheviesti = LanguageManagerGarvivel.CustomContent.Tiedonhakuvirheviesti;
            }

            IsBusy = false;
        }

        public async void DoLogin()
        {
            IsBusy = true;

            var response = await _authManager.DoLoginGetResult(_kayttaja.Jasennumero, Koodi, false);

            if (response.StatusOk)
            {
                Failed = false;
                Virheviesti = null;

                // Settings are read first. DoLoginLogic then caches the user name and replaces
                // DataManager.Instance before the front page is pushed, so that page starts with
                // both ready.
                var asetukset = AsetuksetBase.HaeAsetukset();
                await LoginHelperGarvivel.DoLoginLogic(_webApiUrl, _authManager);

                await Application.Current.MainPage.Navigation.NavigationStack.Last().Navigation.PushAsync(asetukset.PageManager.GetFrontPage());
            }
            else
            {
                Failed = true;
                Virheviesti = GetLoginErrorMessage(response.StatusCode);
            }

            IsBusy = false;
        }

        /// <summary>
        /// MembershipExpired gives the membership-ended message, Ok gives null, and any other code
        /// gives the generic login-failure text.
        /// </summary>
        private string GetLoginErrorMessage(ApiResultStatusCode code)
        {
            switch (code)
            {
                case ApiResultStatusCode.Ok:
                    return null;
                case ApiResultStatusCode.MembershipExpired:
                    return LanguageManager.Messages.KirjautuminenEpaonnistuiJasenyysPaattynyt;
                default:
                    return LanguageManager.Messages.KirjautuminenEpaonnistui;
            }
        }
    }
}
