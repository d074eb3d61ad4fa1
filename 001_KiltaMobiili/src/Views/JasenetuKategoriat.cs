/*
 * Lists member-benefit categories taken from EdutJaAlennuksetViewModel.Kategoriat. The two flags
 * fixed at construction choose which benefits the title, the empty message and the load cover.
 * Unlike the provider page, every OnAppearing reloads through LoadData and then updates the empty
 * message. Tapping a category pushes EdutJaAlennuksetContent for it.
 */
using System.Linq;
using KiltaMobiili.AppComponents;
using KiltaMobiili.BasePages;
using KiltaMobiili.ViewModels;
using Xamarin.Forms;

namespace KiltaMobiili.Views
{
    /// <summary>
    /// Jäsenetujen kategoriat listana; kategorian napautus avaa sen palveluntarjoajat.
    /// </summary>
    public class JasenetuKategoriat : BaseContentPage
    {
        private readonly EdutJaAlennuksetViewModel viewModel = new EdutJaAlennuksetViewModel();
        private readonly bool liitonEdut;
        private readonly bool yhdistystenEdut;
        private readonly Label lblEiKategorioita;

        /// <summary>
        /// Oletuksena näytetään vain liiton edut.
        /// </summary>
        public JasenetuKategoriat() : this(true, false)
        {
        }

        public JasenetuKategoriat(bool naytaLiitonEdut, bool naytaYhdistystenEdut)
        {
            liitonEdut = naytaLiitonEdut;
            yhdistystenEdut = naytaYhdistystenEdut;
            Title = Asetukset.Tekstit.GetPageTitleJasenedut(liitonEdut, yhdistystenEdut);
            BindingContext = viewModel;

            lblEiKategorioita = new Label
            {
                IsVisible = false,
                Margin = new Thickness(10, 25, 10, 10),
                HorizontalTextAlignment = TextAlignment.Center,
                Text = Asetukset.Tekstit.GetMsgJasenetujaEiSaatavilla(liitonEdut, yhdistystenEdut)
            };

            var lstKategoriat = new ListView { ItemTemplate = new DataTemplate(typeof(TextCell)) };
            lstKategoriat.ItemTemplate.SetBinding(TextCell.TextProperty, nameof(JasenetukategoriaViewModel.Nimi));
            // Bound by name, so the list reads Kategoriat from the view model set as
            // BindingContext above.
            lstKategoriat.SetBinding(ListView.ItemsSourceProperty, nameof(EdutJaAlennuksetViewModel.Kategoriat));
            lstKategoriat.ItemTapped += async (s, e) =>
            {
                UiUtils.ListView_ItemTapped(s, e);
                await Navigation.PushAsync(new EdutJaAlennuksetContent((JasenetukategoriaViewModel)e.Item));
            };

            var activityIndicator = new ActivityIndicator { VerticalOptions = LayoutOptions.Center, Color = Asetukset.Tyyli.ActivityIndicatorVari };
            // The indicator inherits the page's BindingContext, so the IsBusy path resolves on the
            // view model, not on the page's own IsBusy.
            activityIndicator.SetBinding(ActivityIndicator.IsRunningProperty, nameof(IsBusy));
            activityIndicator.SetBinding(IsVisibleProperty, nameof(IsBusy));

            // Both children share the grid's only cell, so the indicator is drawn over the centre
            // of the list.
            Content = new Grid { Children = { new StackLayout { Children = { lblEiKategorioita, lstKategoriat } }, activityIndicator } };
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            await viewModel.LoadData(liitonEdut, yhdistystenEdut);
            // Runs after the awaited load. A null or empty Kategoriat shows the message, and a
            // non-empty one hides it again.
            lblEiKategorioita.IsVisible = viewModel.Kategoriat == null || !viewModel.Kategoriat.Any();
        }
    }
}
