/*
 * Wraps one Jasenmaksu record for display. It turns the record's membership link, type and state
 * into a localized name, a localized state label, a state colour and two flags. Every property
 * reads the wrapped record each time it is read, and none raises a change notification, so
 * replacing Jasenmaksu shows up only when the view reads its bindings again.
 */
using KiltaMobiili.BLL;
using KiltaMobiili.Language;
using Xamarin.Forms;

namespace KiltaMobiili.ViewModels.Jasenmaksut
{
    public class JasenmaksuViewModel : ViewModelBase
    {
        public Jasenmaksu Jasenmaksu{ get; set; }

        public JasenmaksuViewModel( Jasenmaksu jasenmaksu )
        {
            Jasenmaksu = jasenmaksu;
        }

        public string MaksunNimi
        {
            get
            {
                // With no membership attached, only the type decides: Vapautus gives the exemption
                // label and any other type gives the ordinary fee label.
                if( Jasenmaksu.Jasenyys == null )
                {
                    if( Jasenmaksu.Tyyppi == JasenmaksuTyyppi.Vapautus )
                    {
                        return LanguageManager.Labels.Maksuvapautus;
                    }

                    return LanguageManager.Labels.Jasenmaksu;
                }
                // With a membership attached, JasenlajiId 1 gives the Jasenmaksu label and any
                // other id gives the Rinnakkaisjasenmaksu label.
                if( Jasenmaksu.Jasenyys.JasenlajiId == 1 )
                {
                    return LanguageManager.Labels.Jasenmaksu;
                }
                return LanguageManager.Labels.Rinnakkaisjasenmaksu;
            }
        }

        public string MaksunTila
        {
            get
            {
                switch( Jasenmaksu.Tila )
                {
                    case JasenmaksuTila.Avoin:
                        return LanguageManager.Labels.JasenmaksunTilaAvoin;
                    case JasenmaksuTila.Hyvaksymatta:
                        return LanguageManager.Labels.JasenmaksunTilaHyvaksymatta;
                    // Any state other than Avoin or Hyvaksymatta is shown as approved, and
                    // TilanVari below maps states to colours the same way.
                    default:
                        return LanguageManager.Labels.JasenmaksunTilaHyvaksytty;
                }

            }
        }

        public Color TilanVari
        {
            get
            {
                switch( Jasenmaksu.Tila )
                {
                    case JasenmaksuTila.Avoin:
                        return Asetukset.Tyyli.JasenmaksuAvoin;
                    case JasenmaksuTila.Hyvaksymatta:
                        return Asetukset.Tyyli.JasenmaksuHyvaksymatta;
                    default:
                        return Asetukset.Tyyli.JasenmaksuHyvaksytty;
                }

            }
        }

        public bool VapautusKasittelyssa
        {
            get
            {
                // True only for an exemption that is still in the Hyvaksymatta state.
                return Jasenmaksu.Tyyppi == JasenmaksuTyyppi.Vapautus && Jasenmaksu.Tila == JasenmaksuTila.Hyvaksymatta;
            }
        }

        public bool MaksuOdottaa
        {
            get
            {
                // True whenever the record carries payment parameters, whatever its state.
                return Jasenmaksu.MaksuParams != null;
            }
        }
    }
}
