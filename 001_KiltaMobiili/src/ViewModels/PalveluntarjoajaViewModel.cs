/*
 * Wraps one member benefit or service provider record for a list row. Computed properties derive
 * the button colour and text, image opacity and link text from the record's type, remaining use
 * count and settings. The link text getter also sets NaytaEtulinkki, so link visibility updates
 * only when that text is read. KaytaTarjousCommand redeems a limited benefit after a confirmation
 * or enters a draw, adjusts the local use count from the server response, and then notifies the
 * count-dependent properties. During these calls the busy state is shown on the root view model,
 * which must be non-null on those paths.
 */
using KiltaMobiili.AppComponents;
using KiltaMobiili.BLL;
using KiltaMobiili.Language;
using KiltaMobiili.Views;
using KiltaMobiili.WebApi;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using System.IO;
using System.Net;

namespace KiltaMobiili.ViewModels
{
    public class PalveluntarjoajaViewModel : ViewModelBase
    {
        private readonly INavigation _navigation;
        private ImageSource _imageSource;
        private readonly ViewModelBase _rootViewModel;
        private bool naytaEtulinkki;
        
        public PalveluntarjoajaViewModel(TahoJasenpalvelukuvaus palveluntarjoaja, ViewModelBase rootViewModel = null)
        {
            _rootViewModel = rootViewModel;
            Palveluntarjoaja = palveluntarjoaja;
            // Navigation is captured at construction, so later pushes go through the page that was
            // main at that moment.
            _navigation = Application.Current.MainPage.Navigation;
        }

        public string OrganisaationNimi 
        {
            // A null name reads as an empty string and other names are trimmed. The setter stores
            // the value untrimmed.
            get => Palveluntarjoaja.TarjoajanNimi != null ? Palveluntarjoaja.TarjoajanNimi.Trim() : "";
            set
            {
                Palveluntarjoaja.TarjoajanNimi = value;
            }
        }

        public string Kuvaus
        {
            get => Palveluntarjoaja.Kuvaus;
            set
            {
                Palveluntarjoaja.Kuvaus = value;
            }
        }

        public bool NaytaEtulinkki
        {
            get => naytaEtulinkki;
            set
            {
                naytaEtulinkki = value;
                OnPropertyChanged(nameof(NaytaEtulinkki));
            }
        }
        /// <summary>
        /// This is true for every type except a plain provider, so plain providers show no use
        /// button.
        /// </summary>
        public bool NaytaKaytaTarjous => Palveluntarjoaja.Tyyppi != JasenetuTyyppi.Palveluntarjoaja;

        public Color NapinVari
        {
            get
            {
                // Example: a draw with 0 uses gets the used colour and with uses left the draw
                // colour. Any other type with 0 uses gets the used colour, otherwise the
                // limited-benefit colour.
                return Palveluntarjoaja.Tyyppi == JasenetuTyyppi.Arvonta ?
                    Palveluntarjoaja.KayttoKertoja == 0 ? Asetukset.Tyyli.JasenedutKaytettyTaustavari : Asetukset.Tyyli.JasenedutArvontaTaustavari
                    : Palveluntarjoaja.KayttoKertoja == 0 ? Asetukset.Tyyli.JasenedutKaytettyTaustavari : Asetukset.Tyyli.JasenedutRajoitettuEtuTaustavari;
            }
        }
        public string KaytaEtuNapinTeksti
        {
            get
            {
                // A draw always shows the join text whatever its count. For other types a count of
                // 0 shows the used text, formatted with the current time at the moment of reading.
                return Palveluntarjoaja.Tyyppi == JasenetuTyyppi.Arvonta ?
                    Asetukset.Tekstit.OsallistuArvontaanPainike.ToUpper()
                    : Palveluntarjoaja.KayttoKertoja == 0 ?
                    string.Format(Asetukset.Tekstit.KaytettyEtuPainike.ToUpper(), DateTime.Now.ToString("dd.MM.yyyy H:mm"))
                    : Asetukset.Tekstit.KaytaEtuPainike.ToUpper();
            }
        }
        /// <summary>
        /// Colours are dimmed only when the use button is shown and no uses remain.
        /// </summary>
        public bool HimmennaVarit => NaytaKaytaTarjous && Palveluntarjoaja.KayttoKertoja == 0;
        
        public double ImageOpacity
        {
            get
            {
                // The dimmed opacity applies to any type at count 0, plain providers included.
                return Palveluntarjoaja.KayttoKertoja == 0 ?
                     0.3 : 1;
            }
        }


        public bool OnkoEtujaMerkitty 
        { 
            get {
                return Palveluntarjoaja.OnkoEtujaMerkitty;
            }
            set {
                Palveluntarjoaja.OnkoEtujaMerkitty = value;
            }
        }

        public string EdutlistauksenLinkkiTeksti
        {
            get
            {
                string retVal = "";
                // Only provider and browse types get a link. The checks run in this order: if the
                // benefits setting is off, the link explores benefits; else a URL gives a
                // go-to-service link; else marked benefits give read more; otherwise the link is
                // hidden with empty text.
                if (Palveluntarjoaja.Tyyppi == JasenetuTyyppi.Palveluntarjoaja || Palveluntarjoaja.Tyyppi == JasenetuTyyppi.Selaa)
                {
                    if (!Asetukset.JasenpalveluntarjoajanEdutKaytossa)
                    {
                        NaytaEtulinkki = true;
                        retVal = Asetukset.Tekstit.TutustuEtuihinPainike.ToUpper();
                    }
                    else if (!string.IsNullOrEmpty(Palveluntarjoaja.Url))
                    {
                        NaytaEtulinkki = true;
                        retVal = Asetukset.Tekstit.SiirryPalveluun.ToUpper();
                    }
                    else if (OnkoEtujaMerkitty)
                    {
                        NaytaEtulinkki = true;
                        retVal = Asetukset.Tekstit.LueLisaa.ToUpper();
                    }
                    else
                    {
                        NaytaEtulinkki = false;
                    }
                    return retVal;
                }

                // Every other type hides the link and returns empty text.
                NaytaEtulinkki = false;
                return string.Empty;
            }
        }

        public Command NaytaEdutCommand
        {
            get
            {
                // A new command is built on each read. With a URL it opens the link externally;
                // otherwise it pushes the benefits page for this record.
                if (!string.IsNullOrWhiteSpace(Palveluntarjoaja.Url))
                {
                    return new Command(async () => { await UiUtils.OpenUriAsync(Palveluntarjoaja.Url); });
                }
                return new Command(async () => { await _navigation.PushAsync(new Jasenedut(Palveluntarjoaja)); });
            }
        }

        public Command KaytaTarjousCommand
        {
            get
            {
                return new Command(async () =>
                {
                    switch (Palveluntarjoaja.Tyyppi)
                    {
                        case JasenetuTyyppi.Rajoitettu:
                            {
                                // Example: with KayttoKertoja 3 the multi-use message reports 2
                                // remaining after this use; with 1 the single-use message is
                                // shown.
                                string sAlert = Palveluntarjoaja.KayttoKertoja > 1 ?
                                    string.Format(LanguageManager.Messages.MultiJasenedunVarmistus, OrganisaationNimi, Palveluntarjoaja.KayttoKertoja - 1)
                                    : string.Format(LanguageManager.Messages.JasenedunVarmistus, OrganisaationNimi);

                                // DisplayAlert returns true for the OK button; Cancel leaves the
                                // record untouched and skips the server call.
                                if (await Application.Current.MainPage.DisplayAlert(LanguageManager.Labels.Huomio,
                                    sAlert,
                                    LanguageManager.Labels.Ok, LanguageManager.Labels.Cancel))
                                {
                                    _rootViewModel.IsBusy = true;

                                    var jasenetuRepo = new JasenetukategoriaWebRepository(Asetukset.WebApiUrl, KiltaAppContext.KiltaAuthenticationManager.AuthenticationToken);

                                    var kaytaResult = await jasenetuRepo.KaytaJasenetu(Palveluntarjoaja.Id, KiltaAppContext.KiltaAuthenticationManager.UserData.TahoId);

                                    // On success the local count drops by one without refetching
                                    // the record.
                                    if (kaytaResult.StatusOk)
                                    {
                                        Palveluntarjoaja.KayttoKertoja = Palveluntarjoaja.KayttoKertoja - 1;
                                        await Application.Current.MainPage.DisplayAlert(LanguageManager.Labels.JasenetuKaytettyFeedbackTitle, LanguageManager.Messages.JasenetuFeedback,
                                            LanguageManager.Labels.Ok);
                                    }
                                    else if (kaytaResult.HttpStatusCode == HttpStatusCode.Conflict)
                                    {
                                        // A conflict response sets the local count to 0 so the
                                        // button shows the used state.
                                        Palveluntarjoaja.KayttoKertoja = 0;
                                        await Application.Current.MainPage.DisplayAlert(LanguageManager.Labels.Virhe, LanguageManager.Labels.JasenetuKaytettyLoppuun,
                                            LanguageManager.Labels.Ok);
                                    }
                                    else
                                    {
                                        await Application.Current.MainPage.DisplayAlert(LanguageManager.Labels.Virhe, LanguageManager.Labels.EdunKayttaminenEpaonnistui,
                                            LanguageManager.Labels.Ok);
                                    }
                                    // The busy flag is cleared after every handled outcome, but
                                    // not if the server call throws.
                                    _rootViewModel.IsBusy = false;
                                }
                                break;
                            }
                        case JasenetuTyyppi.Arvonta:
                            {
                                _rootViewModel.IsBusy = true;

                                var jasenetuRepo = new JasenetukategoriaWebRepository(Asetukset.WebApiUrl, KiltaAppContext.KiltaAuthenticationManager.AuthenticationToken);

                                var kaytaResult = await jasenetuRepo.KaytaJasenetu(Palveluntarjoaja.Id, KiltaAppContext.KiltaAuthenticationManager.UserData.TahoId);

                                if (kaytaResult.StatusOk)
                                {
                                    // Both success and a conflict set the count to 0, since a draw
                                    // can be entered only once.
                                    Palveluntarjoaja.KayttoKertoja = 0;
                                    await Application.Current.MainPage.DisplayAlert(LanguageManager.Labels.OnneaArvontaan, null, LanguageManager.Labels.Ok);
                                }
                                else if (kaytaResult.HttpStatusCode == HttpStatusCode.Conflict)
                                {
                                    Palveluntarjoaja.KayttoKertoja = 0;
                                    await Application.Current.MainPage.DisplayAlert(LanguageManager.Labels.Virhe, LanguageManager.Labels.ArvontaanJoOsallistuttu,
                                        LanguageManager.Labels.Ok);
                                }
                                else
                                {
                                    await Application.Current.MainPage.DisplayAlert(LanguageManager.Labels.Virhe, LanguageManager.Labels.ArvontaanOsallistuminenEpaonnistui,
                                        LanguageManager.Labels.Ok);
                                }

                                _rootViewModel.IsBusy = false;
                                break;
                            }
                    }
                    // These notifications run after the switch so the button text, image opacity
                    // and colour reflect the changed count. Types with no case, such as plain
                    // providers and browse, only raise these notifications.
                    OnPropertyChanged(nameof(KaytaEtuNapinTeksti));
                    OnPropertyChanged(nameof(ImageOpacity));
                    OnPropertyChanged(nameof(NapinVari));
                });
            }
        }

        public ImageSource ImageSource
        { 
            get 
            {
                // A built source is reused. A URL takes precedence over the byte array, and if
                // construction fails the field stays null and the next read tries again.
                if (_imageSource == null)
                {
                    if (!string.IsNullOrWhiteSpace(Palveluntarjoaja.KuvaUrl))
                    {
                        try
                        {
                            // Only an absolute URL is accepted, and image caching is turned off
                            // for it.
                            _imageSource = new UriImageSource { Uri = new Uri(Palveluntarjoaja.KuvaUrl, UriKind.Absolute), CachingEnabled=false };
                        } catch(Exception)
                        {
                            _imageSource = null;
                        }                       
                    }
                    else if (Palveluntarjoaja.Kuva != null && Palveluntarjoaja.Kuva.Length > 0)
                    {
                        try
                        {
                            // A new MemoryStream over the byte array is created each time the
                            // stream is requested, so the image can be loaded more than once.
                            _imageSource = new StreamImageSource { Stream = _ => Task.FromResult(new MemoryStream(Palveluntarjoaja.Kuva) as Stream) };
                        } catch(Exception)
                        {
                            _imageSource = null;
                        }
                    }
                }
                return _imageSource;
            }
            set
            {
                _imageSource = value;
                OnPropertyChanged(nameof(ImageSource));
            }
        }
        /// <summary>
        /// This is true whenever a URL or image bytes exist, even if building the source failed and
        /// ImageSource is null.
        /// </summary>
        public bool ShowImage => !string.IsNullOrWhiteSpace(Palveluntarjoaja.KuvaUrl) || (Palveluntarjoaja.Kuva != null && Palveluntarjoaja.Kuva.Length > 0);

        public TahoJasenpalvelukuvaus Palveluntarjoaja { get; }
    }
}
