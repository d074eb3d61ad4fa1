using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using KiltaMobiili.BLL;
using KiltaMobiili.Language;

namespace KiltaMobiili.ViewModels
{
    /// <summary>
    /// Yhden jäsenyyden yhdistyskortti: yhdistys, jäsenyyden tiedot ja yhdistyksen roolit.
    /// </summary>
    public class YhdistyskorttiViewModel : ViewModelBase
    {
        /// <summary>
        /// Roolit rajataan annetuista tämän yhdistyksen rooleihin.
        /// </summary>
        public YhdistyskorttiViewModel(Taho yhdistys, Jasenyys jasenyys, IEnumerable<Rooli> roolit)
        {
            Jasenyhdistys = yhdistys;
            Jasenyys = jasenyys;
            Roolit = new ObservableCollection<Rooli>((roolit ?? Enumerable.Empty<Rooli>())
                .Where(x => yhdistys != null && x.OrganisaatioId == yhdistys.TahoId));
        }

        public Taho Jasenyhdistys { get; }

        public Jasenyys Jasenyys { get; }

        /// <summary>
        /// Yhdistyksen roolit (StackLayoutList vaatii muutoksista ilmoittavan kokoelman).
        /// </summary>
        public ObservableCollection<Rooli> Roolit { get; }

        /// <summary>
        /// Yhdistyksen logo, kun se tiedetään; null piilottaa logon.
        /// </summary>
        public Yhdistyskuva Yhdistyskuva { get; set; }

        public string Nimi => Jasenyhdistys?.KokoNimi;

        public string Jasenlaji => Jasenyys?.Jasenlaji;

        public string Lisatiedot => Jasenyys?.Lisatiedot;

        /// <summary>
        /// Jäsenyyden alkupäivä tekstinä.
        /// </summary>
        public string Liittymispvm => Jasenyys == null ? null : Jasenyys.Alkupvm.ToString("d.M.yyyy");

        public string Www => Jasenyhdistys?.Www;

        public bool OnkoRooleja => Roolit.Any();

        /// <summary>
        /// Lisätietojen otsikko (brändi voi kertoa, mitä lisätiedot ovat).
        /// </summary>
        public virtual string LisatiedotOtsikko { get => LanguageManager.Labels.Lisatiedot; }
    }

    /// <summary>
    /// Jäsenyhdistysten korttisivun kortit.
    /// </summary>
    public class YhdistyskortitViewModel : ViewModelBase
    {
        private ObservableCollection<YhdistyskorttiViewModel> _items = new ObservableCollection<YhdistyskorttiViewModel>();
        private string _virheviesti;

        public ObservableCollection<YhdistyskorttiViewModel> Items
        {
            get { return _items; }
            set { _items = value; OnPropertyChanged("Items"); }
        }

        /// <summary>
        /// Näytettävä viesti, kun kortteja ei ole tai haku epäonnistui; muuten null.
        /// </summary>
        public string Virheviesti
        {
            get { return _virheviesti; }
            set { _virheviesti = value; OnPropertyChanged("Virheviesti"); }
        }
    }
}
