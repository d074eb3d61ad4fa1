using KiltaMobiili.AppComponents;
using KiltaMobiili.AppComponents.Repositories;
using KiltaMobiili.BasePages;
using KiltaMobiili.BLL;
using KiltaMobiili.Language;
using KiltaMobiili.WebApi;
using KT.Utils.Mobile;
using WebUtils = KT.Utils.Mobile.WebUtils;
using Plugin.Calendars;
using Plugin.Calendars.Abstractions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace KiltaMobiili.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Tapahtumatiedot : BaseContentPage
    {
        /// <summary>
        /// The event whose details the page shows. It is also the BindingContext, and NaytaTiedot
        /// edits its Kuvaus text in place before display.
        /// </summary>
        readonly Tapahtuma _tapahtuma;
        /// <summary>
        /// The user's newest registration for this event that has no cancellation time, or null if
        /// there is none. AsetaIlmoittautumisvalinnat refreshes it, and both the button and the
        /// checkbox handlers act on it.
        /// </summary>
        Tapahtumailmoittautuminen _ilmoittautuminen;
        /// <summary>
        /// Set while AsetaIlmoittautumisvalinnat changes the checkbox from code, so that
        /// Ilmoittaudu_CheckedChanged ignores that change instead of saving it back to the server.
        /// </summary>
        bool _asetetaanValintaa;

        public Tapahtumatiedot(Tapahtuma tapahtuma)
        {
            InitializeComponent();

            _tapahtuma = tapahtuma;
            // In HTML mode the label is painted in the background colour and acts only as a
            // measuring stick. Its SizeChanged event sizes the web view that actually shows the
            // extra details.
            if (Asetukset.TapahtumanLisatiedotHtmlMuodossa)
            {
                lblLisatiedot.TextColor = Asetukset.Tyyli.Taustavari;
                lblLisatiedot.SizeChanged += LblLisatiedot_SizeChanged;
                webLisatiedot.Source = LisatiedotHtml;
                webLisatiedot.Navigating += WebLisatiedot_Navigating;
            }
            webLisatiedot.IsVisible = Asetukset.TapahtumanLisatiedotHtmlMuodossa;
            // This runs after the HTML setup, and it sets webLisatiedot.IsVisible again, so its
            // value is the one that stays.
            NaytaTiedot();
        }

        private async void WebLisatiedot_Navigating(object sender, WebNavigatingEventArgs e)
        {
            // Every link opened inside the details web view is cancelled and opened outside the
            // page, so the web view keeps showing the event details.
            e.Cancel = true;
            await UiUtils.OpenUriAsync(e.Url);
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();

            // Haetaan joka kerta, jotta ilmoittautumissivulla tallennettu ilmoittautuminen näkyy palattaessa.
            if (_tapahtuma.VoikoIlmoittautua && NetworkHelper.IsConnectionAvailable())
                await AsetaIlmoittautumisvalinnat();
        }

        private void LblLisatiedot_SizeChanged(object sender, EventArgs e)
        {
            // Zero-height layout passes happen before the label has been measured. Sizing the web
            // view from them would collapse it.
            if (lblLisatiedot.Height > 0)
                AsetaLisatiedotHtmlKoko();
        }

        protected async void AddToCalendar_Clicked(object sender, EventArgs e)
        {
            // The calendar insert is wrapped as an Action so that the Android permission request
            // can run it once permission is handled. On other platforms it runs at once.
            Action addToCalendar = async () => await AddToCalendar();

            // Android 6.0 vaatii kalenteriin lisäämiseltä lupia
            if (Device.RuntimePlatform == Device.Android)
                await DependencyService.Get<ICalendarHandler>().AskPermission(addToCalendar);
            else
                addToCalendar?.Invoke();
        }

        private async Task AddToCalendar()
        {
            // Index 0 stays in use when there is exactly one calendar, so no choice is asked for.
            int calendarIndex = 0;
            IList<Calendar> calendars;

            try
            {
                calendars = await CrossCalendars.Current.GetCalendarsAsync();
            }
            catch (Exception)
            {
                await DisplayAlert(LanguageManager.Labels.Huomio, LanguageManager.Labels.KalenteriinEiOikeuksia, LanguageManager.Labels.Cancel);
                return;
            }

            if (calendars.Count > 1)
            {
                // -1 means the user cancelled the selection, so no event is created.
                calendarIndex = await ChooseCalendarAsync(calendars);
                if (calendarIndex == -1)
                    return;
            }
            else if (calendars.Count == 0)
            {
                await DisplayAlert(LanguageManager.Labels.Huomio, LanguageManager.Labels.KalenteriaEiSaatavilla, LanguageManager.Labels.Cancel);
                return;
            }

            var calendarEvent = new CalendarEvent
            {
                Name = _tapahtuma.Nimi,
                Start = _tapahtuma.Alkupvm,
                End = (DateTime)(_tapahtuma.Loppupvm != null ? _tapahtuma.Loppupvm : _tapahtuma.Alkupvm.AddHours(1)),
                Reminders = new List<CalendarEventReminder> { new CalendarEventReminder() }
            };

            // Location and description are set only for non-blank values, which leaves empty
            // fields out of the calendar entry.
            if (!string.IsNullOrWhiteSpace(_tapahtuma.Paikka))
                calendarEvent.Location = _tapahtuma.Paikka;

            if (!string.IsNullOrWhiteSpace(_tapahtuma.Lisatiedot))
                calendarEvent.Description = _tapahtuma.Lisatiedot;

            await CrossCalendars.Current.AddOrUpdateEventAsync(calendars[calendarIndex], calendarEvent);
            await DisplayAlert(LanguageManager.Labels.Huomio, LanguageManager.Labels.KalenterimerkintaLisatty, LanguageManager.Labels.Ok);
        }

        private async Task<int> ChooseCalendarAsync(IList<Calendar> calendars)
        {
            var calendarNames = new List<string>();
            // The names are listed in calendar order, so the index of a name in this list is also
            // the index of its calendar.
            foreach (var calendar in calendars.ToArray())
            {
                calendarNames.Add(calendar.Name);
            }
            string result = await DisplayActionSheet(LanguageManager.Labels.ValitseKalenteri, LanguageManager.Labels.Cancel, null, calendarNames.ToArray());
            if (result == LanguageManager.Labels.Cancel)
                return -1;
            else
                return calendarNames.IndexOf(result);
        }

        private void AsetaLisatiedotHtmlKoko()
        {
            // The label is shown just long enough to read its height. The web view then gets that
            // height plus a 40-unit margin, so 300 becomes 340.
            lblLisatiedot.IsVisible = true;
            webLisatiedot.HeightRequest = lblLisatiedot.Height + 40;
            lblLisatiedot.IsVisible = false;
        }

        private async Task AsetaIlmoittautumisvalinnat()
        {
            int tahoId = KiltaAuthenticationManager.UserData.TahoId;
            var webRepo = new TapahtumailmoittautuminenWebRepository(Asetukset.WebApiUrl, KiltaAuthenticationManager.AuthenticationToken);
            // Registrations are fetched for the signed-in user's TahoId and this event. If the
            // call fails, the button and checkbox keep their previous state.
            var apiResult = await webRepo.GetAllByEventId(tahoId, _tapahtuma.Id);

            var tyyppi = Asetukset.TapahtumaIlmoittautumisenTyyppi;
            if (apiResult.StatusOk && tyyppi != TapahtumaIlmoTyyppi.EiMahdollista)
            {
                // Registration controls are handled for the member portal, invitation, checkbox
                // and web modes. Web mode counts only when the event has a non-blank registration
                // link.
                if (tyyppi == TapahtumaIlmoTyyppi.Jasenportaali || tyyppi == TapahtumaIlmoTyyppi.KutsumakuuTapahtumat || tyyppi == TapahtumaIlmoTyyppi.CheckBox || (Asetukset.TapahtumaIlmoittautumisenTyyppi == TapahtumaIlmoTyyppi.Web && !string.IsNullOrWhiteSpace(_tapahtuma.WebIlmoLinkki)))
                {
                    // Cancelled registrations have Perunut set, so only active ones are
                    // considered. The newest one by Luotu wins.
                    _ilmoittautuminen = apiResult.Result.Where(x => !x.Perunut.HasValue).OrderByDescending(a => a.Luotu).FirstOrDefault();

                    if (_tapahtuma.IlmoittautumistyyppiId != null)
                    {
                        // The event's own registration type decides whether the button shows. Only
                        // Kaikki and Jasenet_tai_ei_jasenet allow it, and an event with no type
                        // always shows it.
                        var garvivelIlmoTyyppi = (IlmoittaumisTyyppiIdGarvivel)_tapahtuma.IlmoittautumistyyppiId.Value;
                        btnIlmoittaudu.IsVisible = garvivelIlmoTyyppi == IlmoittaumisTyyppiIdGarvivel.Kaikki || garvivelIlmoTyyppi == IlmoittaumisTyyppiIdGarvivel.Jasenet_tai_ei_jasenet;
                    }
                    else
                        btnIlmoittaudu.IsVisible = true;


                    if (_ilmoittautuminen != null)
                    {
                        // An existing registration overrides the visibility rule above. The button
                        // stays only if registrations are editable, and it becomes an edit button.
                        btnIlmoittaudu.IsVisible = Asetukset.IlmoittautuminenMuokattavissa;
                        btnIlmoittaudu.Text = LanguageManager.Labels.MuokkaaIlmoittautumistasi;
                    }

                    if (tyyppi == TapahtumaIlmoTyyppi.CheckBox)
                    {
                        // Pikailmoittautuminen: valintaruutu näyttää ilmoittautumisen, ja sen napautus tallentaa tai peruu sen.
                        stcIlmoittaudu.IsVisible = btnIlmoittaudu.IsVisible || _ilmoittautuminen != null;
                        // In checkbox mode the checkbox replaces the button entirely.
                        btnIlmoittaudu.IsVisible = false;
                        _asetetaanValintaa = true;
                        chkIlmoittaudu.IsChecked = _ilmoittautuminen != null;
                        _asetetaanValintaa = false;
                    }
                }
            }
        }

        private async void Ilmoittaudu_CheckedChanged(object sender, CheckedChangedEventArgs e)
        {
            // Unchecking when there is no registration has nothing to cancel, so it is ignored.
            if (_asetetaanValintaa || (!e.Value && _ilmoittautuminen == null))
                return;

            // Tallennuksen ajan poissa käytöstä, jottei peruutus katoa ennen kuin ilmoittautuminen on haettu.
            chkIlmoittaudu.IsEnabled = false;
            // Checking creates a new participant registration for this event. Unchecking reuses
            // the existing registration so that the same record gets cancelled.
            var ilmoittautuminen = e.Value
                ? new Tapahtumailmoittautuminen { TilaisuusId = _tapahtuma.Id, OsallistujatyyppiId = (int)TapahtumaOsallistujaTyyppi.Osallistuja }
                : _ilmoittautuminen;
            // A null Perunut marks an active registration, and the current time marks a
            // cancellation.
            ilmoittautuminen.Perunut = e.Value ? (DateTime?)null : DateTime.Now;

            var repo = new TapahtumailmoittautuminenUnifiedRepository(Asetukset.WebApiUrl, KiltaAuthenticationManager.AuthenticationToken);
            if (!await repo.Tallenna(ilmoittautuminen))
                await DisplayAlert(LanguageManager.Labels.Virhe, LanguageManager.Messages.TietojenTallennusEpaonnistui, LanguageManager.Labels.Ok);

            // Valintaruutu näyttää palvelimen tilan, myös epäonnistuneen tallennuksen jälkeen.
            await AsetaIlmoittautumisvalinnat();
            chkIlmoittaudu.IsEnabled = true;
        }

        /// <summary>
        /// Each read formats the current Lisatiedot text through the Asetukset helper into a new
        /// web view source.
        /// </summary>
        public HtmlWebViewSource LisatiedotHtml
        {
            get
            {
                var html = Asetukset.MuotoileTapahtumanHtmlSisalto(_tapahtuma.Lisatiedot);
                return new HtmlWebViewSource { Html = html };
            }
        }
        private void NaytaTiedot()
        {
            // This hook lets subclasses add content above the details before the rest is filled
            // in.
            TaytaYlaosa(_tapahtuma);

            BindingContext = _tapahtuma;

            stcIlmoPaattyy.IsVisible = _tapahtuma.IlmoittautuminenPaattyy != null;

            var naytaOsoite = _tapahtuma.Osoite != null;
            stcOsoite.IsVisible = naytaOsoite;
            clOsoite.IsVisible = naytaOsoite;



            // Visibility is decided from the raw value. A description that is empty but not null
            // still shows its section.
            var naytaKuvaus = _tapahtuma.Kuvaus != null;
            if (Asetukset.TapahtumanKuvausHtmlMuodossa)
            {
                lblKuvaus.TextType = TextType.Html;
            }
            else if (naytaKuvaus)
            {
                // poistetaan HTML elementit HTML ja ja HTMLEncoding
                _tapahtuma.Kuvaus = WebUtility.HtmlDecode(Regex.Replace(_tapahtuma.Kuvaus, "<[^>]*(>|$)", string.Empty));
            }

            // Remove need for manually break line 
            if (!string.IsNullOrEmpty(_tapahtuma.Kuvaus) && _tapahtuma.Kuvaus.EndsWith("\r"))
                _tapahtuma.Kuvaus = _tapahtuma.Kuvaus.Substring(0, _tapahtuma.Kuvaus.Length - 1);

            lblKuvaus.Text = _tapahtuma.Kuvaus;
            icoKuvaus.IsVisible = naytaKuvaus;
            stcKuvaus.IsVisible = naytaKuvaus;
            lblKuvaus.IsVisible = naytaKuvaus;

            var naytaLisatiedot = _tapahtuma.Lisatiedot != null;
            icoLisatiedot.IsVisible = naytaLisatiedot;
            stcLisatiedot.IsVisible = naytaLisatiedot;
            lblLisatiedot.IsVisible = naytaLisatiedot;
            // This takes the place of the constructor's setting, so the web view also needs the
            // details to be non-null.
            webLisatiedot.IsVisible = naytaLisatiedot && Asetukset.TapahtumanLisatiedotHtmlMuodossa;
            stcPaikka.IsVisible = icoPaikka.IsVisible = !string.IsNullOrEmpty(_tapahtuma.Paikka);

            // The sections show for any non-null address, but the map link is made only for
            // non-blank text.
            if (!string.IsNullOrWhiteSpace(_tapahtuma.Osoite))
            {
                UiUtils.CreateMapActionLink(lblOsoite, _tapahtuma.Osoite);
                lblOsoite.Style = Styles.LinkStyle;
            }
        }

        private void Ilmoittaudu_Clicked(object sender, EventArgs e)
        {
            if (_tapahtuma.PoikkeavaIlmoittautumisUrl != null)
            {
                // The custom URL is used only when the event's type is PoikkeavaUrl. Otherwise the
                // handler falls through to the app-wide registration mode.
                if (_tapahtuma.IlmoittautumistyyppiId != null && _tapahtuma.IlmoittautumistyyppiId.Value == (int)IlmoittaumisTyyppiIdGarvivel.PoikkeavaUrl)
                {
                    Launcher.OpenAsync(new Uri(WebUtils.FormatUrl(_tapahtuma.PoikkeavaIlmoittautumisUrl, false)));
                    return;
                }
            }

            switch (Asetukset.TapahtumaIlmoittautumisenTyyppi)
            {
                case TapahtumaIlmoTyyppi.Jasenportaali:
                case TapahtumaIlmoTyyppi.KutsumakuuTapahtumat:
                    // The current registration is passed on, or null for a new one. OnAppearing
                    // reloads the state when the user comes back to this page.
                    Navigation.PushAsync(new TapahtumailmoittautuminenEdit(_tapahtuma, _ilmoittautuminen));
                    break;
                case TapahtumaIlmoTyyppi.Web:
                    Launcher.OpenAsync(new Uri(WebUtils.FormatUrl(_tapahtuma.WebIlmoLinkki, false)));
                    break;
                // Checkbox mode and other modes have no button action.
                default:
                    break;
            }
        }


        /// <summary>
        /// Asettaa sisällön muiden komponenttien yläpuolelle.
        /// </summary>
        protected virtual void TaytaYlaosa(Tapahtuma t)
        {
            // The base page has no header content, so it passes null and nothing is added.
            MuodostaYlaosa(null);
        }

        /// <summary>
        /// Lisää annetun näkymän yläosan ensimmäiseksi.
        /// </summary>
        protected virtual void MuodostaYlaosa(View v)
        {
            // A null view leaves the header unchanged. Index 0 puts the given view above the
            // existing children of ylaosa.
            if (v != null)
                ylaosa.Children.Insert(0, v);
        }
    }
}
