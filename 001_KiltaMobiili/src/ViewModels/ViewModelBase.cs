using System.ComponentModel;
using KiltaMobiili.Asetukset;

namespace KiltaMobiili.ViewModels
{
    /// <summary>
    /// Yhteinen kanta näkymämalleille: muutosilmoitukset, latauksen tila sekä sovelluksen asetukset
    /// ja käyttäjän tunnistus nykyisestä sovelluskontekstista.
    /// </summary>
    public class ViewModelBase : INotifyPropertyChanged
    {
        private bool _isBusy;
        private bool _isRefreshing;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Nykyisen konfiguraation asetukset (sidotaan XAMLissa esim. Asetukset.Tyyli.*).
        /// </summary>
        public AsetuksetBase Asetukset => AsetuksetBase.HaeAsetukset();

        public AppComponents.KiltaAppContext KiltaAppContext => AppComponents.KiltaAppContext.Current;

        public AppComponents.KiltaAuthenticationManager KiltaAuthenticationManager => KiltaAppContext.KiltaAuthenticationManager;

        /// <summary>
        /// Onko tietojen lataus käynnissä.
        /// </summary>
        public virtual bool IsBusy
        {
            get { return _isBusy; }
            set { _isBusy = value; OnPropertyChanged("IsBusy"); }
        }

        /// <summary>
        /// Onko listan päivitys (pull-to-refresh) käynnissä.
        /// </summary>
        public bool IsRefreshing
        {
            get { return _isRefreshing; }
            set { _isRefreshing = value; OnPropertyChanged("IsRefreshing"); }
        }

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
