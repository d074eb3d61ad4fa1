/*
 * Builds a list of contact cards. The cards come either from the roles held in the user's member
 * associations or from a contact fetch that subclasses can override. LoadData picks the source,
 * wraps each Yhteystieto in a YhteystietoViewModel with save-contact and map commands through
 * AsetaCommandit, and publishes the result in Yhteystiedot. It raises InformationNotAvailable or
 * DataCountZero when a fetch fails or returns nothing. The two subclasses replace only
 * HaeYhteystiedot and report their state through AsetaTila.
 */
using KiltaMobiili.AppComponents;
using KiltaMobiili.AppComponents.Repositories;
using KiltaMobiili.BLL;
using KiltaMobiili.WebApi;
using KT.Utils.Mobile;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace KiltaMobiili.ViewModels
{
    public class YhteystietoListaViewModel : ViewModelBase
    {
        protected readonly KiltaAuthenticationManager _authManager;
        /// <summary>
        /// Stored by LoadData and read when a card's save command runs, not when the command is
        /// created.
        /// </summary>
        private IContactHandler _contactHandler;

        /// <summary>
        /// LoadData fills these before AsetaYhdistyksenHenkilot reads them, and that method needs
        /// both to be set.
        /// </summary>
        protected IEnumerable<Jasenyys> jasenyydet;
        protected IEnumerable<Rooli> roolit;

        private ObservableCollection<YhteystietoViewModel> _yhteystiedot;
        private bool _informationNotAvailable = false;
        private bool _dataCountZero = false;
        private string _dataCountZeroText;

        public YhteystietoListaViewModel( KiltaAuthenticationManager authManager )
        {
            _authManager = authManager;
        }

        public ObservableCollection<YhteystietoViewModel> Yhteystiedot
        {
            get
            {
                if( _yhteystiedot == null )
                {
                    _yhteystiedot = new ObservableCollection<YhteystietoViewModel>();
                }
                return _yhteystiedot;
            }
            set
            {
                _yhteystiedot = value;
                OnPropertyChanged( "Yhteystiedot" );
            }
        }

        public bool InformationNotAvailable
        {
            get
            {
                return _informationNotAvailable;
            }
            set
            {
                _informationNotAvailable = value;
                OnPropertyChanged( "InformationNotAvailable" );
            }
        }

        public bool DataCountZero
        {
            get
            {
                return _dataCountZero;
            }
            set
            {
                _dataCountZero = value;
                OnPropertyChanged( "DataCountZero" );
            }
        }

        public string DataCountZeroText
        {
            get
            {
                return _dataCountZeroText;
            }
            set
            {
                _dataCountZeroText = value;
                OnPropertyChanged( "DataCountZeroText" );
            }
        }

        public bool DataLoaded { get; set; } = false;
        
        public virtual async void LoadData( bool jasenyhdistykset, IContactHandler contactHandler )
        {
            // Loads only once per instance: after the first run, later calls return at once, so a
            // reload needs DataLoaded reset first.
            if( DataLoaded )
            {
                return;
            }

            IsBusy = true;
            _contactHandler = contactHandler;
            // Starts empty so that a failed association fetch still publishes an empty list.
            IEnumerable<YhteystietoViewModel> items = new ObservableCollection<YhteystietoViewModel>();

            if( jasenyhdistykset )
            {

                ApiResult<IEnumerable<Jasenyys>> jasenyysResult = await DataManager.Instance.HaeKayttajanJasenyydet();

                RooliUnifiedRepository repository = new RooliUnifiedRepository( Asetukset.WebApiUrl, _authManager.AuthenticationToken, _authManager.UserData.TahoId );
                ApiResult<IEnumerable<Rooli>> roolitResult = await repository.HaeKayttajanYhdistystenRoolit( true );

                // Both the membership and role fetches must succeed; if either fails, no cards are
                // built.
                if( jasenyysResult.StatusOk && roolitResult.StatusOk )
                {
                    jasenyydet = jasenyysResult.Result;
                    roolit = roolitResult.Result;
                    items = AsetaYhdistyksenHenkilot();

                    if( !items.Any() )
                    {
                        DataCountZero = true;
                    }
                }
                else
                {
                    InformationNotAvailable = true;
                }
            }
            else
            {
                // Passes the result of HaeYhteystiedot straight to AsetaCommandit, which wraps
                // every row.
                items = AsetaCommandit( await HaeYhteystiedot() );
            }
            // Copying into a new ObservableCollection enumerates the deferred sequence, and the
            // setter raises PropertyChanged for the list.
            Yhteystiedot = new ObservableCollection<YhteystietoViewModel>( items );
            DataLoaded = true;
            IsBusy = false;
        }

        protected IEnumerable<YhteystietoViewModel> AsetaYhdistyksenHenkilot()
        {
            List<Yhteystieto> items = new List<Yhteystieto>();

            // Memberships without a Jasenyhdistys are skipped. For each remaining association,
            // every role whose OrganisaatioId equals the association's TahoId becomes one card.
            // For example, an association with TahoId 5 and roles for organisations 5, 5 and 7
            // yields two cards.
            foreach( Jasenyys jasenyys in jasenyydet )
            {
                Taho yhdistys = jasenyys.Jasenyhdistys;

                if( yhdistys == null )
                {
                    continue;
                }

                IEnumerable<Rooli> roolitJoidenTahoRoolitiedotAsetetaan = roolit.Where( x => x.OrganisaatioId == yhdistys.TahoId );

                foreach( Rooli rooli in roolitJoidenTahoRoolitiedotAsetetaan )
                {
                    items.Add( LuoYhdistysenHenkilo( rooli, yhdistys ) );
                }
            }

            return AsetaCommandit( items );
        }

        private Yhteystieto LuoYhdistysenHenkilo( Rooli rooli, Taho yhdistys )
        {
            // The card title joins the association's full name and the role name with ": ". The
            // person's name goes to Lisanimi, which the save command prefers as the contact's last
            // name.
            return new Yhteystieto
            {
                Nimi = yhdistys.KokoNimi + ": " + rooli.RooliNimi,
                Lisanimi = rooli.Henkilo.KokoNimi,
                Puhelin = rooli.Henkilo.Puhelin,
                Email = rooli.Henkilo.Email,
            };
        }

        private IEnumerable<YhteystietoViewModel> AsetaCommandit( IEnumerable<Yhteystieto> yhteystiedot )
        {
            // Select is deferred, so view models and their commands are created anew on every
            // enumeration. The save command asks for permission first and creates the contact only
            // in the callback, taking LastName from Lisanimi or, when that is null, from Nimi. The
            // map command opens the URI that UiUtils.GetMapUri builds from Osoite.
            return yhteystiedot.Select( x => new YhteystietoViewModel( x )
            {
                SaveContactCommand = new Command( () => _contactHandler.AskPermission( () => _contactHandler.CreateContact( new ContactInfo()
                {
                    LastName = x.Lisanimi ?? x.Nimi,
                    Email = x.Email,
                    PhoneNumber = x.Puhelin
                } ) ) ),
                MapLinkTapCommand = new Command( () => Launcher.OpenAsync( new Uri( UiUtils.GetMapUri( x.Osoite ) ) ) )
            } );
        }

        protected virtual async Task<IEnumerable<Yhteystieto>> HaeYhteystiedot()
        {
            YhteystietoUnifiedRepository repository = new YhteystietoUnifiedRepository( Asetukset.WebApiUrl, _authManager.AuthenticationToken );
            // Fetches contacts for the user's TahoId with no type filter; the Ammattiosastot
            // subclass adds one.
            ApiResult<IEnumerable<Yhteystieto>> yhteystietoResult = await repository.HaeYhteystiedot( _authManager.UserData.TahoId );

            // Sets the empty or unavailable flag, then returns Result whatever the status.
            if( yhteystietoResult.StatusOk == true )
            {
                if( !yhteystietoResult.Result.Any() )
                {
                    DataCountZero = true;
                }
            }
            else
            {
                InformationNotAvailable = true;
            }
            return yhteystietoResult.Result;
        }

        /// <summary>
        /// Asettaa tyhjän listan ja virheen tilan haun tuloksesta ja palauttaa sen rivit.
        /// </summary>
        protected IEnumerable<Yhteystieto> AsetaTila( ApiResult<IEnumerable<Yhteystieto>> result )
        {
            if( result.StatusOk )
            {
                // Assigns the flag both ways, so a non-empty OK result clears DataCountZero.
                // InformationNotAvailable is only ever set to true here.
                DataCountZero = !result.Result.Any();
            }
            else
            {
                InformationNotAvailable = true;
            }
            // A null Result becomes an empty sequence, so callers can always enumerate the return
            // value.
            return result.Result ?? Enumerable.Empty<Yhteystieto>();
        }
    }

    /// <summary>
    /// Jäsenen ammattiosastojen (paikallisyhdistysten) yhteystiedot.
    /// </summary>
    public class YhteystietoListaAmmattiosastotViewModel : YhteystietoListaViewModel
    {
        public YhteystietoListaAmmattiosastotViewModel( KiltaAuthenticationManager authManager ) : base( authManager )
        {
        }

        protected override async Task<IEnumerable<Yhteystieto>> HaeYhteystiedot()
        {
            YhteystietoUnifiedRepository repository = new YhteystietoUnifiedRepository( Asetukset.WebApiUrl, _authManager.AuthenticationToken );
            // Restricts the fetch to the Paikallisyhdistys organisation type.
            return AsetaTila( await repository.HaeYhteystiedot( _authManager.UserData.TahoId, new List<int> { (int)Organisaatiotyyppi.Paikallisyhdistys } ) );
        }
    }

    /// <summary>
    /// Jäsenen työpaikan luottamusmiehet (luottamustoimihenkilöt): tehtävä, henkilö, puhelin ja sähköposti.
    /// </summary>
    public class YhteystietoListaLuottamusmiehetViewModel : YhteystietoListaViewModel
    {
        public YhteystietoListaLuottamusmiehetViewModel( KiltaAuthenticationManager authManager ) : base( authManager )
        {
        }

        protected override async Task<IEnumerable<Yhteystieto>> HaeYhteystiedot()
        {
            LuottamustoimihenkilotUnifiedRepository repository = new LuottamustoimihenkilotUnifiedRepository( Asetukset.WebApiUrl, _authManager.AuthenticationToken, _authManager.UserData.TahoId );
            ApiResult<IEnumerable<LuottamustoimiTehtavaryhma>> result = await repository.HaeLuottamustoimihenkilot();

            // Flattens the groups into one row per position, treating a null result or a group
            // without Luottamustoimet as empty. For example, groups with two positions, one
            // position and null give three rows. Tehtava becomes the title and the person's name
            // becomes Lisanimi.
            IEnumerable<Yhteystieto> henkilot = ( result.Result ?? Enumerable.Empty<LuottamustoimiTehtavaryhma>() )
                .SelectMany( ryhma => ryhma.Luottamustoimet ?? Enumerable.Empty<Luottamustoimi>() )
                .Select( x => new Yhteystieto
                {
                    Id = x.Id,
                    Nimi = x.Tehtava,
                    Lisanimi = x.HenkilonNimi,
                    OrganisaatioNimi = x.OrganisaatioNimi,
                    Puhelin = x.HenkilonPuhelin,
                    Email = x.HenkilonEmail
                } ).ToList();

            // A new ApiResult carries the fetch's original StatusCode together with the flattened
            // rows, so AsetaTila sets its flags from that status and the converted list.
            return AsetaTila( new ApiResult<IEnumerable<Yhteystieto>> { StatusCode = result.StatusCode, Result = henkilot } );
        }
    }
}
