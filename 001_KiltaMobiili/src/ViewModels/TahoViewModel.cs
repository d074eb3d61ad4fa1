/*
 * Wraps a member record (Taho) for binding to profile and membership card views. Most properties
 * read and write the wrapped record directly. Setters raise PropertyChanged only when the value
 * really changes, and they also raise the names of values derived from it, such as KokoNimi and
 * the card texts. Card texts come from the settings object passed in with the record.
 * ReloadUserData asks the authentication manager to reload, swaps in the record it holds, then
 * raises change for the bound names so views refresh.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using KiltaMobiili.AppComponents;
using KiltaMobiili.Asetukset;
using KiltaMobiili.BLL;
using KiltaMobiili.WebApi;

namespace KiltaMobiili.ViewModels
{
    public class TahoViewModel : ViewModelBase
    {
        protected Taho taho;
	    /// <summary>
	    /// Settings object that builds the card texts and supplies the tab icon.
	    /// </summary>
	    protected AsetuksetBase asetukset;
        private ObservableCollection<Maa> maat;

        public TahoViewModel(Taho taho, AsetuksetBase asetukset)
        {
            this.taho = taho;
            this.asetukset = asetukset;
        }

        public object DefaultValue
        {
            get
            {
                // Returns null until the country list is loaded and non-empty and a record is
                // present.
                if (Maat != null && Maat.Count > 0 && taho != null)
                {
                    // No country with this Id gives null. A null MaaId is looked up as 0.
                    return Maat.FirstOrDefault(x => x.Id == taho.MaaId.GetValueOrDefault());
                }
                return null;
            }
        }

        public virtual async Task ReloadUserData()
        {
            // The reload must finish before UserData is read, or the old record would be taken
            // again.
            await KiltaAppContext.KiltaAuthenticationManager.ReloadUserData();
            taho = KiltaAppContext.KiltaAuthenticationManager.UserData;
                
            // Only the names listed here are raised; views bound to other properties such as
            // TahoId, Osoite or Lisakentat are not told about the new record.
            OnPropertyChanged("Etunimi");
            OnPropertyChanged("Sukunimi");
            OnPropertyChanged("KokoNimi");
            OnPropertyChanged("JasenkortinTeksti");
            OnPropertyChanged("JasenkortinTekstiTaakse");
            OnPropertyChanged("Postiosoite");
            OnPropertyChanged("Postinumero");
            OnPropertyChanged("Postitoimipaikka");
            OnPropertyChanged("Puhelin");
            OnPropertyChanged("Matkapuhelin");
            OnPropertyChanged("Email");
            OnPropertyChanged("Email2");
            OnPropertyChanged("Syntymavuosi");
            OnPropertyChanged("Jasentunniste");
        }

        public int TahoId
        {
            get { return taho.TahoId; }
            // Writes through to the record without raising PropertyChanged.
            set
            {
                taho.TahoId = value;
            }
        }

        public string Jasentunniste
        {
            get { return taho.Jasentunniste; }
        }

        public string Viivakoodi
        {
            // An identifier 12345 becomes *12345*.
            get
            {
                //For normal codesre (Code 128) seems to work best with an asterisk on both sides of the code
                return "*" + Jasentunniste + "*";
            }
        }


        public int ViivakoodiFontSize
        {
            // Shrinks by two points per character with a floor of 50: an identifier of 8
            // characters gives 74 - 16 = 58, while 12 or more characters give 50.
            get
            {
                // The longer the code (in characters), the 
                // smaller the font of the code should be.
                return Math.Max(50, 74 - (Jasentunniste.Length*2));
            }
        }

        public virtual string JasenkortinTeksti {
            // Virtual so a subclass can change the card text; it is built from the whole record,
            // which is why the name setters raise this name.
            get { return asetukset.JasenkorttiKuvanTeksti(taho); }
        }

        public virtual string JasenkortinTekstiTaakse {
            get { return asetukset.JasenkorttiKuvanTekstiTaakse(taho); }
        }

        public string Etunimi
        {
            get { return taho.Etunimi; }
            set
            {
                // The equality check keeps a write of the same value from raising change events.
                if (value != taho.Etunimi) {
                    taho.Etunimi = value;
                    OnPropertyChanged("Etunimi");
                    OnPropertyChanged("KokoNimi");
                    OnPropertyChanged("JasenkortinTeksti");
                    OnPropertyChanged("JasenkortinTekstiTaakse");
                }
            }
        }

        public string Sukunimi
        {
            get { return taho.Sukunimi; }
            set
            {
                // Besides the name-derived values, this setter also raises Puhelin.
                if (value != taho.Sukunimi) {
                    taho.Sukunimi = value;
                    OnPropertyChanged("Sukunimi");
                    OnPropertyChanged("KokoNimi");
                    OnPropertyChanged("JasenkortinTeksti");
                    OnPropertyChanged("JasenkortinTekstiTaakse");
                    OnPropertyChanged("Puhelin");
                }
            }
        }

        /// <summary>
        /// Derived on the record side and read-only here, so it is refreshed only through the name
        /// setters and ReloadUserData.
        /// </summary>
        public string KokoNimi
        {
            get { return taho.KokoNimi; }
        }

        /// <summary>
        /// Has no setter and is not raised by ReloadUserData or by the address setters.
        /// </summary>
        public string Osoite
        {
                get { return taho.Osoite; }
        }

        public string Postiosoite
        {
            get { return taho.Postiosoite; }
            set
            {
                if (value != taho.Postiosoite) {
                    taho.Postiosoite = value;
                    OnPropertyChanged("Postiosoite");
                }
            }
        }

        public string Postinumero
        {
            get { return taho.Postinumero; }
            set
            {
                if (value != taho.Postinumero) { 
                    taho.Postinumero = value;
                    OnPropertyChanged("Postinumero");
                }
            }
        }

        public string Postitoimipaikka
        {
            get { return taho.Postitoimipaikka; }
            set
            {
                if (value != taho.Postitoimipaikka) {
                    taho.Postitoimipaikka = value;
                    OnPropertyChanged("Postitoimipaikka");
                }
            }
        }

        public string Puhelin
        {
            get { return taho.Puhelin; }
            set
            {
                if (value != taho.Puhelin) {
                    taho.Puhelin = value;
                    OnPropertyChanged("Puhelin");
                }
            }
        }

        public string Matkapuhelin
        {
            get { return taho.Matkapuhelin; }
            set
            {
                if (value != taho.Matkapuhelin) {
                    taho.Matkapuhelin = value;
                    OnPropertyChanged("Matkapuhelin");
                }
            }
        }

        /// <summary>
        /// Country list for a picker; setting it raises Maat but not DefaultValue, which reads this
        /// list.
        /// </summary>
        public ObservableCollection<Maa> Maat
        {
            get {return maat;}
            set {
                maat = value;
                OnPropertyChanged("Maat");
            }
        }

        public string Email
        {
            get { return taho.Email; }
            set
            {
                if (value != taho.Email) {
                    taho.Email = value;
                    OnPropertyChanged("Email");
                }
            }
        }

        public string Email2
        {
            get { return taho.Email2; }
            set
            {
                if (value != taho.Email2) {
                    taho.Email2 = value;
                    OnPropertyChanged("Email2");
                }
            }
        }

        public string Syntymavuosi
        {
            get {return taho.Syntymavuosi;}
            set {
                if (value != taho.Syntymavuosi) {
                    taho.Syntymavuosi = value;
                    OnPropertyChanged("Syntymavuosi");
                }
            }
        }

        /// <summary>
        /// Passes the record's collection through with no change notification, so replacing it does
        /// not update bindings.
        /// </summary>
        public ICollection<FieldValue> Lisakentat
            {
                get {return taho.Lisakentat; }
                set { taho.Lisakentat = value; }
            }

        /// <summary>
        /// Comes from the settings, not from the record.
        /// </summary>
        public string TabKuvakeUser
        {
            get
            {
                return asetukset.TabKuvakeUser;
            }
        }
    }
}
