/*
 * Lets a member register for an event or edit an existing registration, where only the
 * additional-info text can be changed. On save it builds a new registration object from the event,
 * the earlier registration if there is one, and the editor text. It sends that object through a
 * repository created with the current web API address and token. Success shows a notice and closes
 * the page, and failure shows an error and lets the user try again.
 */
using System;
using KiltaMobiili.AppComponents.Repositories;
using KiltaMobiili.BasePages;
using KiltaMobiili.BLL;
using KiltaMobiili.Language;
using Xamarin.Forms;

namespace KiltaMobiili.Views
{
    /// <summary>
    /// Tapahtumaan ilmoittautuminen tai oman ilmoittautumisen muokkaus; tallennus vie ilmoittautumisen palvelimelle.
    /// </summary>
    public class TapahtumailmoittautuminenEdit : BaseContentPage
    {
        private readonly Tapahtuma tapahtuma;
        private readonly Tapahtumailmoittautuminen ilmoittautuminen;
        private readonly Editor txtLisatiedot;
        private readonly Button btnTallenna;

        /// <param name="ilmoittautuminen">Jäsenen voimassa oleva ilmoittautuminen, tai null uutta ilmoittautumista varten.</param>
        public TapahtumailmoittautuminenEdit(Tapahtuma tapahtuma, Tapahtumailmoittautuminen ilmoittautuminen)
        {
            this.tapahtuma = tapahtuma;
            this.ilmoittautuminen = ilmoittautuminen;
            // Whether the registration is null decides both this title and the defaults used when
            // saving.
            Title = ilmoittautuminen == null ? LanguageManager.Labels.IlmoittauduTapahtumaan : LanguageManager.Labels.MuokkaaIlmoittautumistasi;

            // ilmoittautuminen?.Info leaves the editor empty for a new registration.
            txtLisatiedot = new Editor { Text = ilmoittautuminen?.Info, HeightRequest = 120 };
            btnTallenna = new Button { Text = LanguageManager.Labels.Tallenna };
            btnTallenna.Clicked += BtnTallenna_Clicked;

            Content = new ScrollView
            {
                Content = new StackLayout
                {
                    Padding = new Thickness(20),
                    Children =
                    {
                        new Label { Text = tapahtuma.Otsikko, Style = Styles.BoldBasicTextStyle },
                        new Label { Text = LanguageManager.Labels.Lisatiedot, Style = Styles.SmallListHeaderStyle },
                        txtLisatiedot,
                        btnTallenna
                    }
                }
            };
        }

        private async void BtnTallenna_Clicked(object sender, EventArgs e)
        {
            // Disabling the button first stops repeated taps from sending the same registration
            // again while the save runs. Id 0 and the Osallistuja type are used when there is no
            // earlier registration, otherwise both come from it, and TilaisuusId comes from the
            // shown event in either case.
            btnTallenna.IsEnabled = false;
            // Tallennetaan kopio, jotta epäonnistunut tallennus ei muuta sivulle annettua ilmoittautumista.
            var tallennettava = new Tapahtumailmoittautuminen
            {
                Id = ilmoittautuminen?.Id ?? 0,
                TilaisuusId = tapahtuma.Id,
                OsallistujatyyppiId = ilmoittautuminen?.OsallistujatyyppiId ?? (int)TapahtumaOsallistujaTyyppi.Osallistuja,
                Info = txtLisatiedot.Text
            };

            // A new repository is made on each save, so it uses the token current at the moment of
            // the tap.
            var repo = new TapahtumailmoittautuminenUnifiedRepository(Asetukset.WebApiUrl, KiltaAuthenticationManager.AuthenticationToken);
            if (await repo.Tallenna(tallennettava))
            {
                await DisplayAlert(LanguageManager.Labels.Huomio, LanguageManager.Labels.TiedotTallennettu, LanguageManager.Labels.Ok);
                // The page is closed only after the user has dismissed the notice.
                await Navigation.PopAsync();
            }
            else
            {
                await DisplayAlert(LanguageManager.Labels.Virhe, LanguageManager.Messages.TietojenTallennusEpaonnistui, LanguageManager.Labels.Ok);
                // Re-enabled only after a failure, because after a success the page is closed
                // instead.
                btnTallenna.IsEnabled = true;
            }
        }
    }
}
