/*
 * Drives the self-paying member's fee calculator. LoadData fetches the price list and composes up
 * to three explanatory texts. CalculateMembershipFee asks the server to compute the fee and
 * payment reference for a salary and a period. GetPaymentContent builds payment content from the
 * result that calculation stored in maksutiedot, so it depends on an earlier successful
 * CalculateMembershipFee. Each bindable property raises PropertyChanged under its own name, and
 * IsBusy is raised and cleared around both server calls.
 */
using System;
using KiltaMobiili.AppComponents;
using KiltaMobiili.BLL;
using KiltaMobiili.WebApi;
using System.Threading.Tasks;

namespace KiltaMobiili.ViewModels.Jasenmaksut
{
    public class JasenmaksulaskuriViewModel : ViewModelBase
    {
        private readonly KiltaAuthenticationManager _authManager;
        private readonly bool _isConnectionAvailable;

        /// <summary>
        /// Holds the last successful calculation. It stays null until CalculateMembershipFee
        /// succeeds and keeps its value when a later calculation fails.
        /// </summary>
        private ItsemaksavanViitetieto maksutiedot;
        private string selite;
        private string selite2;
        private string selite3;
        private bool dataLoaded;
        private bool feesNotAvailable;
        private bool naytaLaskuri;
        private bool naytaMaksutiedot;
        private string jasenmaksu;
        private string maksuviite;
        private string virtuaaliviivakoodi;
        private string tilinumero;
        private bool naytaMaksunappi;

        public JasenmaksulaskuriViewModel( KiltaAuthenticationManager authManager, bool isConnectionAvailable )
        {
            _authManager = authManager;
            _isConnectionAvailable = isConnectionAvailable;
            // Dash placeholders fill the payment fields until a calculation replaces them.
            Jasenmaksu = "-";
            Maksuviite = "-";
            Tilinumero = "-";
            Virtuaaliviivakoodi = "-";
            DataLoaded = false;
        }

        public string Selite
        {
            get
            {
                return selite;
            }
            set
            {
                selite = value;
                OnPropertyChanged( "Selite" );
            }
        }

        public string Selite2
        {
            get
            {
                return selite2;
            }
            set
            {
                selite2 = value;
                OnPropertyChanged( "Selite2" );
            }
        }

        public string Selite3
        {
            get
            {
                return selite3;
            }
            set
            {
                selite3 = value;
                OnPropertyChanged( "Selite3" );
            }
        }

        public bool DataLoaded
        {
            get
            {
                return dataLoaded;
            }
            set
            {
                dataLoaded = value;
                OnPropertyChanged( "DataLoaded" );
            }
        }

        public bool FeesNotAvailable
        {
            get
            {
                return feesNotAvailable;
            }
            set
            {
                feesNotAvailable = value;
                OnPropertyChanged( "FeesNotAvailable" );
            }
        }

        public bool NaytaLaskuri
        {
            get
            {
                return naytaLaskuri;
            }
            set
            {
                naytaLaskuri = value;
                OnPropertyChanged( "NaytaLaskuri" );
            }
        }

        public bool NaytaMaksutiedot
        {
            get
            {
                return naytaMaksutiedot;
            }
            set
            {
                naytaMaksutiedot = value;
                OnPropertyChanged( "NaytaMaksutiedot" );
            }
        }

        public string Jasenmaksu
        {
            get
            {
                return jasenmaksu;
            }
            set
            {
                jasenmaksu = value;
                OnPropertyChanged( "Jasenmaksu" );
            }
        }

        public string Maksuviite
        {
            get
            {
                return maksuviite;
            }
            set
            {
                maksuviite = value;
                OnPropertyChanged( "Maksuviite" );
            }
        }

        public string Virtuaaliviivakoodi
        {
            get
            {
                return virtuaaliviivakoodi;
            }
            set
            {
                virtuaaliviivakoodi = value;
                OnPropertyChanged( "Virtuaaliviivakoodi" );
            }
        }

        public string Tilinumero
        {
            get
            {
                return tilinumero;
            }
            set
            {
                tilinumero = value;
                OnPropertyChanged( "Tilinumero" );
            }
        }

        public bool NaytaMaksunappi
        {
            get
            {
                return naytaMaksunappi;
            }
            set
            {
                naytaMaksunappi = value;
                OnPropertyChanged( "NaytaMaksunappi" );
            }
        }

        /// <summary>
        /// Returns void, so callers cannot await it; they learn it has finished when DataLoaded
        /// turns true and IsBusy turns false.
        /// </summary>
        public async void LoadData()
        {
            IsBusy = true;
            var repo = new JasenmaksuHinnastoWebRepository( Asetukset.WebApiUrl, _authManager.AuthenticationToken );
            ApiResult<JasenmaksuHinnasto> hintaResult = await repo.HaeJasenmaksut( 0 );

            if( hintaResult.StatusOk )
            {
                JasenmaksuHinnasto hinta = hintaResult.Result;
                Selite = string.Format( Asetukset.Tekstit.JasenmaksuLaskuriSeliteSuuruus );
                // Selite2 is built in pieces: the percentage sentence, then an optional
                // lower-bound clause, then an optional upper-bound clause, then a closing period.
                // For example, with only SummaVahintaan set it becomes the base text, the
                // lower-bound clause and "."; with neither bound set it is the base text plus ".".
                Selite2 = string.Format( Asetukset.Tekstit.JasenmaksuLaskuriSeliteJasenmaksu, hinta.ProsenttiPalkasta );
                // Cleared on every successful load, so an entrepreneur fee text from an earlier
                // load does not remain when the new price list has no YrittajaKuukausimaksu.
                Selite3 = null;

                if( hinta.SummaVahintaan != null )
                {
                    Selite2 += string.Format( Asetukset.Tekstit.JasenmaksuLaskuriSeliteJasenmaksuAlaraja, hinta.SummaVahintaan );
                }
                if( hinta.SummaEnintaan != null )
                {
                    Selite2 += string.Format( Asetukset.Tekstit.JasenmaksuLaskuriSeliteJasenmaksuYlaraja, hinta.SummaEnintaan );
                }
                Selite2 += ".";

                if( hinta.YrittajaKuukausimaksu != null )
                {
                    Selite3 = string.Format( Asetukset.Tekstit.JasenmaksuLaskuriSeliteYrittajaSuuruus, hinta.YrittajaKuukausimaksu );
                }
            }
            else
            {
                // This method only ever sets FeesNotAvailable to true, never back to false.
                FeesNotAvailable = true;
            }

            // Set after both branches, so the calculator is shown only while FeesNotAvailable is
            // false.
            NaytaLaskuri = !FeesNotAvailable;
            DataLoaded = true;
            IsBusy = false;
        }

        /// <summary>
        /// Uses the stored maksutiedot, so the content reflects the most recent successful
        /// CalculateMembershipFee call.
        /// </summary>
        public async Task<ApiResult<string>> GetPaymentContent()
        {
            var paymentUtilities = new PaymentUtilities();
            return await paymentUtilities.GetPaymentContent( maksutiedot );
        }

        public async Task<bool> CalculateMembershipFee( string palkkatieto, DateTime alku, DateTime loppu )
        {
            IsBusy = true;
            var repo = new ItsemaksavanViitetietoWebRepository( Asetukset.WebApiUrl, _authManager.AuthenticationToken );
            // The server computes the fee from the logged-in user's TahoId, the salary text as
            // entered, and the period from alku to loppu.
            ApiResult<ItsemaksavanViitetieto> tiedotResult = await repo.LaskeJasenmaksuJaViitenumero( _authManager.UserData.TahoId, palkkatieto, alku, loppu );
            
            // A successful status with a null result hides the details like a failure does, yet
            // the method still returns true, because it returns only StatusOk.
            if( tiedotResult.StatusOk && tiedotResult.Result != null )
            {
                maksutiedot = tiedotResult.Result;
                // The pay button is shown only when the calculation carries payment parameters.
                NaytaMaksunappi = maksutiedot.MaksuParams != null;
                NaytaMaksutiedot = true;
                // Swaps the decimal point for a comma; for example, "45.50" becomes "45,50".
                Jasenmaksu = maksutiedot.Jasenmaksu.Replace( ".", "," );
                Maksuviite = maksutiedot.Maksuviite;
                Virtuaaliviivakoodi = maksutiedot.Virtuaaliviivakoodi;
                Tilinumero = maksutiedot.Tilinumero;
            }
            else
            {
                // On failure only the details panel is hidden. Jasenmaksu, Maksuviite,
                // Virtuaaliviivakoodi, Tilinumero and NaytaMaksunappi keep their previous values.
                NaytaMaksutiedot = false;
            }
            IsBusy = false;
            return tiedotResult.StatusOk;
        }
    }
}
