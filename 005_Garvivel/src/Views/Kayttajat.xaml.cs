/*
 * Users page that binds to a KayttajatViewModel and loads its data once, on first appearance, only
 * when a network connection is available.
 */
using KiltaMobiili.AppComponents;
using Garvivel.ViewModels;
using System;
using KiltaMobiili.BasePages;
using Xamarin.Forms;

namespace Garvivel.Views
{
	public partial class Kayttajat : BaseContentPage
    {
        private readonly KayttajatViewModel _viewModel;

        public Kayttajat()
        {
            InitializeComponent();
            _viewModel = new KayttajatViewModel(KiltaAuthenticationManager);
            BindingContext = _viewModel;
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();

            // This guard prevents reloading on every reappearance. It is also set when offline, so
            // a page first shown without a connection never retries and keeps showing the error
            // label.
            if (!ContentCreated)
            {
                var connectionAvailable = NetworkHelper.IsConnectionAvailable();

                if (connectionAvailable)
                {
                    await _viewModel.GetData();
                }

                lblVirhe.IsVisible = !connectionAvailable;
                ContentCreated = true;
            }
        }
    }
}
