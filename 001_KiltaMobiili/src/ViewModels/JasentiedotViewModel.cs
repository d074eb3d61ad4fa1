/*
 * Turns a member record into labelled rows for the own details page and exposes an optional edit
 * action. LataaTiedot sets the model busy, awaits the virtual CreateJasentiedotCollection and
 * assigns the result to Jasentiedot. The Jasentiedot setter raises a change notification, so the
 * view rebinds the whole list. Subclasses can override the row builder; the base version finishes
 * synchronously.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using KiltaMobiili.AppComponents;
using KiltaMobiili.BLL;
using KiltaMobiili.Language;

namespace KiltaMobiili.ViewModels
{
    /// <summary>
    /// Omat tiedot -sivun rivit (otsikko, arvo ja ikoni) sekä tietojen muokkaus.
    /// </summary>
    public class JasentiedotViewModel : ViewModelBase
    {
        /// <summary>
        /// Jäsen, jonka tiedot näytetään.
        /// </summary>
        protected Taho taho;

        /// <summary>
        /// Null means editing is not available. MuokkausKaytossa and Muokkaa both test it before
        /// use.
        /// </summary>
        private readonly Action _editAction;
        private ObservableCollection<GenericListItem> _jasentiedot;

        /// <param name="editAction">Avaa muokkaussivun; null, kun tietoja ei voi muokata.</param>
        public JasentiedotViewModel(Taho t, Action editAction)
        {
            taho = t;
            _editAction = editAction;
        }

        public ObservableCollection<GenericListItem> Jasentiedot
        {
            get { return _jasentiedot; }
            set { _jasentiedot = value; OnPropertyChanged("Jasentiedot"); }
        }

        /// <summary>
        /// Voiko tietoja muokata (muokkaustoiminto annettu).
        /// </summary>
        public bool MuokkausKaytossa => _editAction != null;

        /// <summary>
        /// Avaa muokkaussivun.
        /// </summary>
        public void Muokkaa()
        {
            _editAction?.Invoke();
        }

        /// <summary>
        /// Muodostaa rivit uudelleen.
        /// </summary>
        public async Task LataaTiedot()
        {
            IsBusy = true;
            // Each load replaces the collection with a new one instead of updating the old one in
            // place.
            Jasentiedot = await CreateJasentiedotCollection();
            IsBusy = false;
        }

        /// <summary>
        /// Jäsenen omat tiedot riveinä; tyhjät valinnaiset tiedot jätetään pois.
        /// </summary>
        protected virtual Task<ObservableCollection<GenericListItem>> CreateJasentiedotCollection()
        {
            var lm = LanguageManager.Labels;
            var tekstit = Asetukset.Tekstit;
            var jasentiedot = new ObservableCollection<GenericListItem>();

            // A null member gives an empty list, so the page shows no rows instead of failing.
            if (taho == null)
            {
                return Task.FromResult(jasentiedot);
            }

            // Rows are added in display order. Name, member number, home address and email rows
            // are always added. The optional rows below are skipped when their value is null or
            // whitespace.
            jasentiedot.Add(new GenericListItem { Title = lm.Nimi, Description = FieldHelper.SetValue(taho.KokoNimi), Icon = tekstit.IconOmatTiedotNimi });
            jasentiedot.Add(new GenericListItem { Title = lm.Jasennumero, Description = taho.Jasentunniste, Icon = tekstit.IconOmatTiedotJasNro });

            if (!string.IsNullOrWhiteSpace(taho.Syntymavuosi))
            {
                jasentiedot.Add(new GenericListItem { Title = lm.Syntymavuosi, Description = taho.Syntymavuosi, Icon = tekstit.IconOmatTiedotSyntymavuosi });
            }

            // The address is trimmed before formatting. The null-conditional operator passes null
            // on instead of throwing when there is no address.
            jasentiedot.Add(new GenericListItem { Title = lm.Kotiosoite, Description = FieldHelper.SetValue(taho.Osoite?.Trim()), Icon = tekstit.IconOmatTiedotOsoite });

            if (!string.IsNullOrWhiteSpace(taho.MaaNimi))
            {
                jasentiedot.Add(new GenericListItem { Title = lm.MaaNimi, Description = taho.MaaNimi, Icon = tekstit.IconOmatTiedotMaa });
            }

            if (!string.IsNullOrWhiteSpace(taho.Puhelin))
            {
                jasentiedot.Add(new GenericListItem { Title = tekstit.PuhelinOtsikko, Description = taho.Puhelin, Icon = tekstit.IconOmatTiedotPuhelin });
            }

            if (!string.IsNullOrWhiteSpace(taho.Matkapuhelin))
            {
                jasentiedot.Add(new GenericListItem { Title = tekstit.MatkapuhelinOtsikko, Description = taho.Matkapuhelin, Icon = tekstit.IconOmatTiedotMatkapuhelin });
            }

            jasentiedot.Add(new GenericListItem { Title = lm.Email, Description = FieldHelper.SetValue(taho.Email), Icon = tekstit.IconOmatTiedotSahkoposti1 });

            // The second email row needs both the Email2Kaytossa setting and a non-blank value.
            if (Asetukset.Email2Kaytossa && !string.IsNullOrWhiteSpace(taho.Email2))
            {
                jasentiedot.Add(new GenericListItem { Title = lm.Email2, Description = taho.Email2, Icon = tekstit.IconOmatTiedotSahkoposti2 });
            }

            // Returned as a completed task, so overrides can do asynchronous work behind the same
            // signature.
            return Task.FromResult(jasentiedot);
        }
    }
}
