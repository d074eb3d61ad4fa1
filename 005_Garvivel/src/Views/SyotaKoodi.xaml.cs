/*
 * Shows the code-entry step of registration. It is reached with a full user after registering, or
 * with the membership number, birth date and surname after a login attempt. Each constructor
 * chains to the parameterless one, which keeps the page busy. It then builds SyotaKoodiViewModel
 * with the web API address and authentication manager and binds it. On appearing, the page loads
 * data once if the view model has none, then clears the busy state.
 */
using System;
using Garvivel.BLL;
using Garvivel.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Garvivel.Views
{
    public partial class SyotaKoodi : KiltaMobiili.BasePages.BaseContentPage
    {
        private readonly SyotaKoodiViewModel _viewModel;

        public SyotaKoodi()
        {
            InitializeComponent();

            // The page is made busy before any binding context exists, so it starts busy before
            // the view model is set.
            IsBusy = true; //Asetetaan sivu heti busyksi, niin ettei kerkiä renderöimään
            // Page IsBusy is bound to the view model's IsBusy, and the binding takes effect once a
            // chained constructor sets BindingContext.
            this.SetBinding(IsBusyProperty, "IsBusy");
        }

        /// <summary>
        /// This is used after a successful registration, with the user the server returned.
        /// </summary>
        public SyotaKoodi(MobiilikorttiKayttaja kayttaja) : this()
        {
            _viewModel = new SyotaKoodiViewModel(kayttaja, Asetukset.WebApiUrl, KiltaAuthenticationManager);
            BindingContext = _viewModel;
        }

        /// <summary>
        /// This is used from login when registration is unconfirmed or the phone or email is
        /// invalid.
        /// </summary>
        public SyotaKoodi(string jasennumero, DateTime syntymaaika, string sukunimi) : this()
        {
            _viewModel = new SyotaKoodiViewModel(jasennumero, syntymaaika, sukunimi, Asetukset.WebApiUrl, KiltaAuthenticationManager);
            BindingContext = _viewModel;
        }

        #region Overrides
        protected override async void OnAppearing()
        {
            base.OnAppearing();

            // Loading happens only while DataLoaded is false, so returning to the page does not
            // load again.
            if (!_viewModel.DataLoaded)
            {
                await _viewModel.LoadData();
            }

            // Busy is cleared explicitly after loading, whatever value the view model's IsBusy has
            // by then.
            IsBusy = false;
        }
        #endregion
    }
}
