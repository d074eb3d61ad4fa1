/*
 * Loads the rows for the user-information list. It fetches the signed-in user with that user's
 * authentication token. If the user has editing rights, it also fetches the users registered to
 * the same organisation. The result is one flat list of KayttajaViewModel rows with title rows
 * between the sections. The list replaces Kayttajatiedot in a single assignment.
 */
using Garvivel.Asetukset;
using Garvivel.BLL;
using Garvivel.Language;
using Garvivel.WebApi;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using KiltaMobiili.AppComponents;
using KiltaMobiili.ViewModels;

namespace Garvivel.ViewModels
{
    public class KayttajatViewModel : ViewModelBase
    {
        private readonly KiltaAuthenticationManager _authManager;
        private ObservableCollection<KayttajaViewModel> _kayttajatiedot;

        public KayttajatViewModel(KiltaAuthenticationManager authManager)
        {
            _authManager = authManager;
        }

        public virtual ObservableCollection<KayttajaViewModel> Kayttajatiedot
        {
            // The getter creates an empty collection on first read, so bindings never see null
            // before GetData has run.
            get => _kayttajatiedot ?? (_kayttajatiedot = new ObservableCollection<KayttajaViewModel>());
            set
            {
                _kayttajatiedot = value;
                OnPropertyChanged(nameof(Kayttajatiedot));
            }
        }
        
        public async Task GetData()
        {
            IsBusy = true;

            var repo = new GarvivelUserWebRepository(Asetukset.WebApiUrl, _authManager.AuthenticationToken);
            var lstKayttajatiedot = new List<KayttajaViewModel>();
            
            var currentUser = await repo.Get();
            // If fetching the current user fails, the list ends up empty. The organisation users
            // are not fetched either.
            if (currentUser.StatusOk)
            {
                // The row order is: an own-details title, the current user, then, if present, an
                // other-users title and the organisation users.
                lstKayttajatiedot.Add(new KayttajaViewModel(LanguageManagerGarvivel.CustomContent.OmatTiedot));
                lstKayttajatiedot.Add(new KayttajaViewModel(currentUser.Result));

                //Jos kayttäjällä on muokkausoikeus, haetaan taholle rekisteröityneet kayttäjät
                if (_authManager.UserData.Muokkausoikeus)
                {
                    // The users are looked up by the signed-in user's TahoId. The second argument
                    // is passed as true as it stands.
                    var orgUsers = await repo.GetByOrganization(_authManager.UserData.TahoId, true);
                    // The other-users title is added only when the call succeeds and returns at
                    // least one user, so an empty organisation shows no empty section.
                    if (orgUsers.StatusOk && orgUsers.Result.Any())
                    {
                        lstKayttajatiedot.Add(new KayttajaViewModel(LanguageManagerGarvivel.CustomContent.MuutKayttajat));
                        lstKayttajatiedot.AddRange(orgUsers.Result.Select(x => new KayttajaViewModel(x)));
                    }
                }
            }
            // The whole collection is replaced through the setter, which raises one property
            // change instead of one per added row.
            Kayttajatiedot = new ObservableCollection<KayttajaViewModel>(lstKayttajatiedot);
            IsBusy = false;
        }

        public bool NaytaKayttajatiedotKuva
        {
            get
            {
                // A new settings object is built on each read. The image is shown only when its
                // KayttajatiedotKuva setting is non-empty.
                var custconfig = new AsetuksetGarvivel();
                return !string.IsNullOrEmpty(custconfig.KayttajatiedotKuva);
            }
        }
    }
}
