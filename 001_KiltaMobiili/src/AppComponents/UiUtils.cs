/*
 * Static UI helpers for Xamarin.Forms pages. They format and open URLs through Xamarin.Essentials
 * Launcher, attach tap gestures that open map, phone or mail links, build an action-sheet menu
 * from app settings, and answer platform and screen-size questions. The URL helpers pass input
 * through WebUtils.FormatUrl and then the settings object's HandleUrl or HandleUrlAsync.
 * NaytaToimintovalikko collects label-to-action pairs, and CreateActionSheet shows them on the
 * application's main page and runs the chosen one.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using KiltaMobiili.ViewModels;
using KiltaMobiili.Views;
using Xamarin.Forms;
using KiltaMobiili.Language;
using System.Collections.Generic;
using KiltaMobiili.BLL;
using KiltaMobiili.Asetukset;
using KT.Utils.Mobile;
using Xamarin.Essentials;


namespace KiltaMobiili.AppComponents
{
    public class UiUtils
    {

        /// <summary>
        /// Used only on iOS. For example, 3 text rows give a RowHeight of 72, while on other
        /// platforms RowHeight is left unchanged.
        /// </summary>
        private const int iOSRowHeight = 24;

        /// <summary>
        /// Settings are fetched anew on each access rather than cached in this class.
        /// </summary>
        private static AsetuksetBase Asetukset
        {
            get
            {
                return AsetuksetBase.HaeAsetukset();
            }
        }

        public static void SetListViewRowHeight(ListView list, int textRows)
        {

            if (Device.RuntimePlatform == Device.iOS)
            {
                list.RowHeight = textRows * iOSRowHeight;
            }

        }

        /// <summary>
        /// Null, empty or whitespace input is returned as is, without formatting.
        /// </summary>
        public static string FormatUri(string uri)
        {

            if (!string.IsNullOrWhiteSpace(uri))
            {

                var result = WebUtils.FormatUrl(uri, false);
                result = Asetukset.HandleUrl(result);

                return result;

            }

            return uri;

        }

        public async static Task<string> FormatUriAsync(string uri)
        {

            if (!string.IsNullOrWhiteSpace(uri))
            {

                var result = WebUtils.FormatUrl(uri, false);

                result = await Asetukset.HandleUrlAsync(result);

                return result;

            }

            return uri;

        }

        /// <summary>
        /// The whitespace test is on the raw argument, not the formatted value. The Uri constructor
        /// can throw here, and the launch task is not awaited, so its outcome is not observed.
        /// </summary>
        public static void OpenUri(string uri)
        {

            var url = FormatUri(uri);
            if (!string.IsNullOrWhiteSpace(uri))
            {
                Launcher.OpenAsync(new System.Uri(url));
            }

        }

        /// <summary>
        /// Any exception from formatting, building the Uri or launching is swallowed, so the caller
        /// never learns whether the link opened.
        /// </summary>
        public async static Task OpenUriAsync(string uri)
        {
            try
            {

                var url = await FormatUriAsync(uri);
                if (!string.IsNullOrWhiteSpace(uri))
                {
                    await Launcher.OpenAsync(new System.Uri(url));

                }

            }
            catch (Exception)
            {
                //ignored
            }

        }

        /// <summary>
        /// The map URI is built when the user taps, not when the gesture is attached, and it is
        /// chosen per platform by GetMapUri.
        /// </summary>
        public static void CreateMapActionLink(View v, string address)
        {

            TapGestureRecognizer tap = new TapGestureRecognizer();
            tap.Tapped += (s, e) =>
            {

                Launcher.OpenAsync(new System.Uri(GetMapUri(address)));

            };

            v.GestureRecognizers.Add(tap);

        }

        public static void CreatePhoneNumberActionLink(View v, string phoneNumber)
        {

            TapGestureRecognizer tap = new TapGestureRecognizer();
            tap.Tapped += (s, e) =>
            {

                // The number is appended to "tel:" unchanged, with no formatting step.
                Launcher.OpenAsync(new System.Uri("tel:" + phoneNumber));

            };

            v.GestureRecognizers.Add(tap);

        }

        public static void CreateEmailActionLink(View v, string address)
        {

            TapGestureRecognizer tap = new TapGestureRecognizer();
            tap.Tapped += (s, e) =>
            {

                Launcher.OpenAsync(new System.Uri("mailto:" + address));

            };

            v.GestureRecognizers.Add(tap);

        }

        public static string GetMapUri(string address)
        {

            if (Device.RuntimePlatform == Device.iOS)
            {
                return MapUtils.GetiOSMapUri(address);
            }

            return MapUtils.GetAndroidMapUri(address);

        }

        /// <summary>
        /// Options are added in this order: settings, own info, about, then log out, and the first
        /// three depend on settings flags. Two labels with the same text would make Dictionary.Add
        /// throw.
        /// </summary>
        public async static Task NaytaToimintovalikko(Page page, KiltaAuthenticationManager authManager)
        {

            Labels labels = LanguageManager.Labels;
            Dictionary<string, Action> valinnat = new Dictionary<string, Action>();

            if (Asetukset.NaytaKayttajanAsetuksetToimintovalikossa)
            {

                valinnat.Add(labels.Asetukset, async () =>
                {
                    await page.Navigation.PushAsync(new KayttajanAsetukset());

                });
            }

            if (Asetukset.JasenTiedotToimintoValikossa)
            {

                // The view model is created when the menu is built, so it captures the user data
                // as it is at that moment.
                TahoViewModel vm = new TahoViewModel(KiltaAuthenticationManager.GetInstance(null).UserData, AsetuksetBase.HaeAsetukset());

                valinnat.Add(labels.OmatTietoni, async () =>
                {
                    await page.Navigation.PushAsync(Asetukset.PageManager.GetMemberInfoPage(vm));

                });

            }

            if (Asetukset.OnkoAboutSivuKaytossa)
            {

                valinnat.Add(labels.TietoaSovelluksesta, async () =>
                {
                    await page.Navigation.PushAsync(new TietojaSovelluksesta());
                });

            }

            // Log out is always offered. After invalidating authentication, it either pushes the
            // front page onto the main page's navigation or pops the calling page's stack to its
            // root.
            valinnat.Add(labels.KirjauduUlos, async () =>
            {
                await authManager.InvalidateAuthentication();

                if (Asetukset.OnkoAloitusetusivupaluuKaytossa)
                {
                    Asetukset.DoCheckLogin = true;
                }

                if (Asetukset.AloitussivuKaytossa)
                {
                    await ActivatePage(Asetukset.PageManager.GetFrontPage());
                }
                else
                {
                    await page.Navigation.PopToRootAsync();
                }

            });

            await CreateActionSheet(labels.Valinnat, valinnat);

        }

        public async static Task CreateActionSheet(string title, Dictionary<string, Action> valinnat)
        {

            Labels labels = LanguageManager.Labels;

            // Only a returned label that matches a key runs an action, so cancel, dismissal or
            // null does nothing. The async lambdas stored as Action run without being awaited, so
            // their exceptions are not caught here.
            string selection = await Xamarin.Forms.Application.Current.MainPage.DisplayActionSheet(title, labels.Peruuta, null, valinnat.Keys.ToArray());

            if (selection != null && valinnat.ContainsKey(selection))
            {
                valinnat[selection]();
            }

        }

        public static PlatformCode GetCurrentPlatform()
        {

            // Any platform other than Android or iOS reaches the exception below.
            switch (Device.RuntimePlatform)
            {
                case Device.Android:
                    return PlatformCode.Android;
                case Device.iOS:
                    return PlatformCode.iOS;
            }

            throw new PlatformNotSupportedException("Current platform is not supported");

        }

        /// <summary>
        /// Returns null both when the field value is null and when its value is null or empty.
        /// </summary>
        public static string LisakentanArvo(FieldValue arvo)
        {

            if (!string.IsNullOrEmpty(arvo?.Value))
            {
                return arvo.Value;
            }

            return null;

        }

        /// <summary>
        /// The sender must be a ListView, otherwise the cast throws.
        /// </summary>
        public static void ListView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            //Liststa on valittu solu null:ksi, jolloin liian nopeasti perätysten painaminen ei aiheuta ongelmia.    
            ((ListView)sender).SelectedItem = null;

        }

        /// <summary>
        /// Width is the shorter side and height the longer, regardless of orientation. Both
        /// 1080x1920 and 1920x1080 give a width of 1080 and a height of 1920.
        /// </summary>
        public static int GetScreenWidth()
        {
            return App.ScreenHeight <= App.ScreenWidth ? App.ScreenHeight : App.ScreenWidth;
        }
        public static int GetScreenHeight()
        {
            return App.ScreenHeight <= App.ScreenWidth ? App.ScreenWidth : App.ScreenHeight;
        }

        /// <summary>
        /// Pushes onto the main page's navigation stack, not onto the stack of any particular
        /// caller page.
        /// </summary>
        public static async Task ActivatePage(Page page)
        {
            await Xamarin.Forms.Application.Current.MainPage.Navigation.PushAsync(page);
        }

    }
}
