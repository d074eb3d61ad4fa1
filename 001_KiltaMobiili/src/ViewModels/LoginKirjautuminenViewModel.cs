using KiltaMobiili.AppComponents;
using KiltaMobiili.Language;

namespace KiltaMobiili.ViewModels
{
    /// <summary>
    /// ViewModel for views / AdvancedLogin / LoginKirjautuminen: kirjautuminen jäsennumerolla ja
    /// salasanalla. Jäsennumero ja salasana ovat LoginViewModelin käyttäjätunnus ja salasana, joten
    /// LoginCommand kirjautuu niillä; tyhjä kenttä pysäyttää kirjautumisen Validate-tarkistukseen.
    /// </summary>
    public class LoginKirjautuminenViewModel : LoginViewModel
    {
        private bool failed;
        private string virheviesti;

        public LoginKirjautuminenViewModel(KiltaAuthenticationManager kiltaAuthenticationManager, NetworkHelper networkHelper)
            : base(kiltaAuthenticationManager, networkHelper)
        {
        }

        /// <summary>
        /// Jäsennumero (kirjautumisen käyttäjätunnus).
        /// </summary>
        public string Jasennumero
        {
            get { return Username; }
            set { Username = value; OnPropertyChanged("Jasennumero"); }
        }

        /// <summary>
        /// Salasana.
        /// </summary>
        public string Salasana
        {
            get { return Password; }
            set { Password = value; OnPropertyChanged("Salasana"); }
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
        /// Virheviesti kirjautumisen epäonnistuessa.
        /// </summary>
        public string Virheviesti
        {
            get { return virheviesti; }
            set { virheviesti = value; OnPropertyChanged("Virheviesti"); }
        }

        /// <summary>
        /// Tarkistaa, että jäsennumero ja salasana on annettu. Ensimmäinen puuttuva kenttä kerrotaan
        /// Virhe-tekstissä.
        /// </summary>
        protected virtual bool Validate()
        {
            IsVirheVisible = false;

            if (string.IsNullOrEmpty(Jasennumero))
            {
                Virhe = LanguageManager.Messages.JasennumeroPakollinen;
                IsVirheVisible = true;
                return false;
            }

            if (string.IsNullOrEmpty(Salasana))
            {
                Virhe = LanguageManager.Messages.SalasanaPakollinen;
                IsVirheVisible = true;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Kirjautuu vasta, kun kentät on täytetty.
        /// </summary>
        protected override void HandleLogin()
        {
            if (Validate())
            {
                base.HandleLogin();
            }
        }
    }
}
