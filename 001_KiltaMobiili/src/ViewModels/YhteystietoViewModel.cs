/*
 * Shows one Yhteystieto to the view as read-only text and visibility flags. Each Loytyy flag is
 * true when its field is neither null nor empty. The labelled texts and social media links use
 * those flags to return an empty string instead of a missing value. The wrapped object is fixed at
 * construction and no property raises a change notification. The two commands are assigned from
 * outside, by AsetaCommandit in the list view model.
 */
using System.Windows.Input;
using KiltaMobiili.BLL;
using KiltaMobiili.Language;

namespace KiltaMobiili.ViewModels
{
    public class YhteystietoViewModel : ViewModelBase
    {
        /// <summary>
        /// Fixed at construction; every getter reads it each time it is called.
        /// </summary>
        private readonly Yhteystieto _yhteystieto;

        public YhteystietoViewModel( Yhteystieto yhteystieto )
        {
            _yhteystieto = yhteystieto;
        }

        public string Nimi
        {
            get
            {
                return _yhteystieto.Nimi;
            }
        }

        public string Lisanimi
        {
            get
            {
                return _yhteystieto.Lisanimi;
            }
        }

        public bool PuhelinLoytyy
        {
            get
            {
                return string.IsNullOrEmpty( _yhteystieto.Puhelin ) == false;
            }
        }

        public bool EmailLoytyy
        {
            get
            {
                return string.IsNullOrEmpty( _yhteystieto.Email ) == false;
            }
        }

        public bool OsoiteLoytyy
        {
            get
            {
                return string.IsNullOrEmpty( _yhteystieto.Osoite ) == false;
            }
        }
        public bool OrganisaatioLoytyy
        {
            get
            {
                return string.IsNullOrEmpty( _yhteystieto.OrganisaatioNimi ) == false;
            }
        }

        public bool LisatiedotLoytyy
        {
            get
            {
                return string.IsNullOrEmpty( _yhteystieto.Lisatiedot ) == false;
            }
        }

        public bool LisanimiLoytyy
        {
            get
            {
                return string.IsNullOrEmpty( _yhteystieto.Lisanimi ) == false;
            }
        }

        public bool WwwLoytyy
        {
            get
            {
                return string.IsNullOrEmpty( _yhteystieto.Www ) == false;
            }
        }

        public bool FacebookLoytyy
        {
            get
            {
                return string.IsNullOrEmpty( _yhteystieto.FacebookUrl ) == false;
            }
        }

        public bool TwitterLoytyy
        {
            get
            {
                return string.IsNullOrEmpty( _yhteystieto.TwitterUrl ) == false;
            }
        }

        public bool InstagramLoytyy
        {
            get
            {
                return string.IsNullOrEmpty( _yhteystieto.InstagramUrl ) == false;
            }
        }

        public bool SoMeLoytyy
        {
            get
            {
                // True when at least one of the three social media links is present; an Instagram
                // link alone is enough.
                return FacebookLoytyy || TwitterLoytyy || InstagramLoytyy;
            }
        }

        public string Puhelin
        {
            get
            {
                // The raw number for dialling; PuhelinOtsikko adds the label for display.
                return _yhteystieto.Puhelin;
            }
        }

        public string PuhelinOtsikko
        {
            get
            {
                if( PuhelinLoytyy == false )
                {
                    return string.Empty;
                }

                // For example, Puhelin "123" gives the Puhelin label, then ": ", then "123". A
                // null or empty number gives "" instead of a bare label.
                return LanguageManager.Labels.Puhelin + ": " + _yhteystieto.Puhelin;
            }
        }

        public string Osoite
        {
            get
            {
                if( OsoiteLoytyy == false )
                {
                    return string.Empty;
                }

                // Same pattern: the label plus the address, or an empty string when Osoite is
                // missing.
                return LanguageManager.Labels.Osoite + ": " + _yhteystieto.Osoite;
            }
        }

        public string EmailAddress
        {
            get
            {
                // The raw address for mail links; Email below is the labelled display text.
                return _yhteystieto.Email;
            }
        }

        public string Email
        {
            get
            {
                if( EmailLoytyy == false )
                {
                    return string.Empty;
                }

                return LanguageManager.Labels.Email + ": " + _yhteystieto.Email;
            }
        }

        public string FacebookUrl
        {
            get
            {
                if( FacebookLoytyy == false )
                {
                    return string.Empty;
                }

                // A missing link is returned as an empty string instead of null.
                return _yhteystieto.FacebookUrl;
            }
        }

        public string TwitterUrl
        {
            get
            {
                if( TwitterLoytyy == false )
                {
                    return string.Empty;
                }

                return _yhteystieto.TwitterUrl;
            }
        }

        public string InstagramUrl
        {
            get
            {
                if( InstagramLoytyy == false )
                {
                    return string.Empty;
                }

                return _yhteystieto.InstagramUrl;
            }
        }

        public string Lisatiedot
        {
            get
            {
                // Unlike the labelled texts, this property, Www and OrganisaatioNimi pass the raw
                // value, which can be null, so pair them with their Loytyy flags in the view.
                return _yhteystieto.Lisatiedot;
            }
        }

        public string Www
        {
            get
            {
                return _yhteystieto.Www;
            }
        }

        public string OrganisaatioNimi
        {
            get
            {
                return _yhteystieto.OrganisaatioNimi;
            }
        }

       /// <summary>
       /// Assigned by the list view model after construction; null until then.
       /// </summary>
       public ICommand SaveContactCommand { get; set; }

        public ICommand MapLinkTapCommand { get; set; }
    }
}
