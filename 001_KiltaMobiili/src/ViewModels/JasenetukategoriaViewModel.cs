using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using KiltaMobiili.BLL;

namespace KiltaMobiili.ViewModels
{
    /// <summary>
    /// Yksi jäsenetukategoria (välilehti) ja sen palveluntarjoajat.
    /// </summary>
    public class JasenetukategoriaViewModel : ViewModelBase
    {
        private string _noDataMessage;

        /// <param name="rootViewModel">Näkymämalli, joka loi kategoriat (voi olla null).</param>
        public JasenetukategoriaViewModel(Jasenetukategoria kategoria, ViewModelBase rootViewModel)
        {
            Nimi = kategoria.Nimi;
            // Kortit näyttävät etujen käytön aikaisen latauksen tämän välilehden latausnäkymässä.
            // StackLayoutList hyväksyy vain muutoksista ilmoittavan kokoelman.
            Palveluntarjoajat = new ObservableCollection<PalveluntarjoajaViewModel>((kategoria.Palveluntarjoajat ?? Enumerable.Empty<TahoJasenpalvelukuvaus>())
                .Select(x => new PalveluntarjoajaViewModel(x, this)));
        }

        public string Nimi { get; }

        public ObservableCollection<PalveluntarjoajaViewModel> Palveluntarjoajat { get; }

        /// <summary>
        /// Viesti, joka näytetään, kun etuja ei ole.
        /// </summary>
        public string NoDataMessage
        {
            get { return _noDataMessage; }
            set { _noDataMessage = value; OnPropertyChanged("NoDataMessage"); OnPropertyChanged("NoData"); }
        }

        public bool NoData => !string.IsNullOrEmpty(NoDataMessage);
    }
}
