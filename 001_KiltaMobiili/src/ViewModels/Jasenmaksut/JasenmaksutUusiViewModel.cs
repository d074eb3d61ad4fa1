/*
 * Loads the signed-in user's membership fees into a bindable list of JasenmaksuViewModel items.
 * Flags and an EmptyViewTemplateState tell the view whether the list is shown, empty or
 * unavailable. LoadData runs both when called directly and through RefreshCommand for
 * pull-to-refresh, and it clears IsRefreshing when it finishes. GetPaymentContent lets the view
 * start a payment for a listed fee using only that fee's payment parameters.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using KiltaMobiili.AppComponents;
using KiltaMobiili.AppComponents.Repositories;
using KiltaMobiili.BLL;
using KiltaMobiili.Language;
using Xamarin.Forms;
using EmptyViewTemplateState = KiltaMobiili.BLL.EmptyViewTemplateState;

namespace KiltaMobiili.ViewModels.Jasenmaksut
{
    public class JasenmaksutUusiViewModel : ViewModelBase
    {
        private readonly KiltaAuthenticationManager _authManager;

        private bool membershipFeesNotAvailable;
        private bool membershipFeesCountZero;
        private bool naytaLista;
        private EmptyViewTemplateState _templateState;
        private ObservableCollection<JasenmaksuViewModel> jasenmaksut;

        /// <summary>
        /// A plain auto-property: setting it raises no PropertyChanged, unlike the flags below.
        /// </summary>
        public bool DataLoaded { get; set; }

        public bool MembershipFeesNotAvailable
        {
            get
            {
                return membershipFeesNotAvailable;
            }
            set
            {
                membershipFeesNotAvailable = value;
                OnPropertyChanged("MembershipFeesNotAvailable");
            }
        }

        public bool MembershipFeesCountZero
        {
            get
            {
                return membershipFeesCountZero;
            }
            set
            {
                membershipFeesCountZero = value;
                OnPropertyChanged("MembershipFeesCountZero");
            }
        }

        public bool NaytaLista
        {
            get
            {
                return naytaLista;
            }
            set
            {
                naytaLista = value;
                OnPropertyChanged("NaytaLista");
            }
        }

        public EmptyViewTemplateState TemplateState
        {
            get
            {
                return _templateState;
            }
            set
            {
                _templateState = value;
                OnPropertyChanged("TemplateState");
            }
        }

        public ObservableCollection<JasenmaksuViewModel> Jasenmaksut 
        {
            get
            {
                // Created on first read, so bindings never see null before the first load.
                return jasenmaksut ?? (jasenmaksut = new ObservableCollection<JasenmaksuViewModel>());
            }
            set
            {
                jasenmaksut = value;
                OnPropertyChanged( "Jasenmaksut" );
            }
        }

        /// <summary>
        /// Listan päivitys (pull-to-refresh): hakee maksut uudelleen palvelimelta.
        /// </summary>
        public ICommand RefreshCommand => new Command( LoadData );

        public JasenmaksutUusiViewModel( KiltaAuthenticationManager authManager )
        {
            _authManager = authManager;
        }

        public async void LoadData()
        {
            IsBusy = true;
            // The list stays hidden during the whole load and is shown again only if fees are
            // found.
            NaytaLista = false;

            JasenmaksuUnifiedRepository repository = new JasenmaksuUnifiedRepository( Asetukset.WebApiUrl, _authManager.AuthenticationToken, _authManager.UserData.TahoId );
            ApiResult<IEnumerable<Jasenmaksu>> jasenmaksuResult = await repository.HaeKayttajanJasenmaksut( true );

            if( jasenmaksuResult.StatusCode == ApiResultStatusCode.OK )
            {
                if( jasenmaksuResult.Result.Any() )
                {
                    // Replaces the whole collection instead of clearing it, so the setter's
                    // PropertyChanged makes the view rebind the list.
                    Jasenmaksut = new ObservableCollection<JasenmaksuViewModel>( jasenmaksuResult.Result.Select( x => new JasenmaksuViewModel( x ) ) );
                    NaytaLista = true;
                }
                else
                {
                    // An OK response with no rows shows the information-only empty view, while a
                    // failed call (below) shows the no-data view. LoadData only ever sets
                    // MembershipFeesCountZero and MembershipFeesNotAvailable to true.
                    TemplateState = EmptyViewTemplateState.OnlyInformation;
                    MembershipFeesCountZero = true;
                }
            }
            else
            {
                TemplateState = EmptyViewTemplateState.NoData;
                MembershipFeesNotAvailable = true;
            }

            DataLoaded = true;
            IsBusy = false;
            // Stops the pull-to-refresh indicator, whether the load was started directly or by a
            // refresh.
            IsRefreshing = false;
        }

        public async Task<ApiResult<string> >GetPaymentContent(Dictionary<string, string> maksuParams)
        {
            var paymentUtilities = new PaymentUtilities();
            // Wraps the parameters in an otherwise empty ItsemaksavanViitetieto, with only
            // MaksuParams set, so the same PaymentUtilities path used by the fee calculator
            // applies here.
            var result = new ItsemaksavanViitetieto();
            result.MaksuParams = maksuParams;
            return await paymentUtilities.GetPaymentContent(result);
        }
    }
}
