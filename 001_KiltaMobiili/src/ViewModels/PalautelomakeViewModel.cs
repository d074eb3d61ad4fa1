/*
 * Backs a feedback form. The constructor prefills the sender from the logged-in user. LataaTiedot
 * fills the recipient list once: the user's memberships first, then contacts not already listed.
 * HandleSubmit sends the feedback when a network is available and reports the outcome in alerts.
 * The Palaute and ValittuVastaanottaja setters notify PalauteSyotetty and ButtonOpacity, so the
 * send button's look follows both inputs. Recipients must be loaded before one is selected,
 * because selection looks the value up in the loaded list.
 */
using KiltaMobiili.AppComponents;
using KiltaMobiili.BLL;
using KiltaMobiili.WebApi;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace KiltaMobiili.ViewModels
{
    public class PalautelomakeViewModel : ViewModelBase
    {
        private bool dataLoaded = false;
        private readonly Kayttajapalaute _palaute;
        private PalautteenSaajaViewModel valittuVastaanottaja;
        private ObservableCollection<PalautteenSaajaViewModel> vastaanottajat = new ObservableCollection<PalautteenSaajaViewModel>();

        public PalautelomakeViewModel()
        {
            _palaute = new Kayttajapalaute();

            var kayttaja = KiltaAppContext.KiltaAuthenticationManager.UserData;
            if (kayttaja != null)
            {
                // The primary email is used; the secondary one is used only when the primary is
                // null, not when it is empty.
                _palaute.LahettajaEmail = kayttaja.Email ?? kayttaja.Email2;
                _palaute.KayttajaId = kayttaja.TahoId;
                _palaute.Nimi = kayttaja.KokoNimi;
            }
        }

        public string Ohjeteksti { get; set; }

        public string Palaute
        {
            get { return _palaute.Palaute; }
            set
            {
                // Only a changed text raises notifications, and only for the derived properties,
                // not for Palaute itself.
                if (_palaute.Palaute != value)
                {
                    _palaute.Palaute = value;
                    OnPropertyChanged(nameof(PalauteSyotetty));
                    OnPropertyChanged(nameof(ButtonOpacity));
                }
            }
        }

        public ObservableCollection<PalautteenSaajaViewModel> Vastaanottajat
        {
            get { return vastaanottajat; }
            set
            {
                vastaanottajat = value;
                OnPropertyChanged(nameof(Vastaanottajat));
            }
        }

        public PalautteenSaajaViewModel ValittuVastaanottaja
        {
            get { return valittuVastaanottaja; }
            set
            {
                // The stored selection is the list entry with the same Id, so an equal item from
                // elsewhere maps to the instance in Vastaanottajat. First throws when no entry
                // matches, and a null value throws when its Id is read.
                valittuVastaanottaja = Vastaanottajat.First(x => value.Id == x.Id);
                OnPropertyChanged(nameof(ValittuVastaanottaja));
                OnPropertyChanged(nameof(PalauteSyotetty));
                OnPropertyChanged(nameof(ButtonOpacity));
            }
        }

        public bool PalauteSyotetty => !string.IsNullOrWhiteSpace(Palaute) && ValittuVastaanottaja != null;

        public double ButtonOpacity
        {
            // Example: blank text or no recipient gives 0.3, while text plus a recipient gives 1.
            get { return PalauteSyotetty ? 1 : 0.3; }
        }

        public async Task LataaTiedot()
        {
            if (dataLoaded) return;
            IsBusy = true;

            var jasenyysRepo = new JasenyysWebRepository(Asetukset.WebApiUrl, null);
            var jasenyydet = await DataManager.Instance.HaeKayttajanJasenyydet();
            // If the membership fetch fails, the list starts without memberships and contacts are
            // still added.
            if (jasenyydet.StatusOk)
            {
                foreach (var j in jasenyydet.Result)
                {
                    Vastaanottajat.Add(new PalautteenSaajaViewModel(j));
                }
            }

            var yhteystiedot = await HaeYhteystiedot();

            // A contact that is also one of the member's associations is listed once.
            foreach (var y in yhteystiedot.Where(y => !Vastaanottajat.Any(x => x.Id == y.Id)))
            {
                Vastaanottajat.Add(new PalautteenSaajaViewModel(y));
            }

            // Both flags are reached only if the fetches do not throw. Otherwise IsBusy stays true
            // and a later call retries the load.
            IsBusy = false;

            dataLoaded = true;
        }
        /// <summary>
        /// Contacts are fetched for the logged-in user's TahoId. The method is virtual, so a
        /// subclass can supply the contacts another way.
        /// </summary>
        protected virtual async Task<IEnumerable<Yhteystieto>> HaeYhteystiedot()
        {
            var webRepo = new AppComponents.Repositories.YhteystietoUnifiedRepository(Asetukset.WebApiUrl, AppComponents.KiltaAuthenticationManager.GetInstance(Asetukset.WebApiUrl).AuthenticationToken);
            var result = (await webRepo.HaeYhteystiedot(AppComponents.KiltaAuthenticationManager.GetInstance(Asetukset.WebApiUrl).UserData.TahoId));

            return result.Result;
        }

        public async void HandleSubmit(Page page)
        {
            IsBusy = true;

            var lbls = Language.LanguageManager.Labels;

            // A recipient must be selected; with none, reading its Id throws.
            _palaute.SaajaId = valittuVastaanottaja.Id;
            if (KiltaAppContext.NetworkHelper.IsConnectionAvailable())
            {
                var webRepo = new KayttajapalauteWebRepository(Asetukset.WebApiUrl, KiltaAppContext.KiltaAuthenticationManager.AuthenticationToken);
                bool onnistui = await webRepo.LahetaPalaute(_palaute);
                // On success a thank-you alert is shown and the form page is popped. On failure a
                // generic error is shown and the page stays open.
                if (onnistui)
                {
                    await page.DisplayAlert(lbls.TiedotLahetetty, lbls.KiitosPalautteestasi, lbls.Sulje);
                    await page.Navigation.PopAsync();
                }
                else
                {
                    await page.DisplayAlert(lbls.ToimintoEpaonnistui, Language.LanguageManager.Messages.TapahtuiTuntematonVirhe, lbls.Sulje);
                }
            }
            else
            {
                // When offline nothing is sent, and the user is told a network connection is
                // required.
                await page.DisplayAlert(lbls.ToimintoEpaonnistui, lbls.VerkkoyhteysVaaditaan, lbls.Sulje);
            }

            IsBusy = false;
        }
    }
}
