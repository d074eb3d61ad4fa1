// Push messages on both heads (KiltaMessagingService on the Firebase stand-in), the launch from a
// notification into the messages page, the push token sent at login, Garvivel's message poller
// (NotifierServiceStartupReceiver and NotifierServiceKT), and the renderers of the shown pages.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using AndroidPhone;
using KiltaMobiili.Views;
using Server;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Each test starts a phone through Harness and feeds it pushes, tokens, boots or alarms. It
    /// then asserts on phone.Events strings such as "notification: title: body" and "badge: n".
    /// </summary>
    public class PushTests
    {
        /// <summary>
        /// Builds the push data from key-value pairs. A repeated key makes ToDictionary throw.
        /// </summary>
        static Dictionary<string, string> Data(params (string Key, string Value)[] pairs) => pairs.ToDictionary(p => p.Key, p => p.Value);

        /// <summary>
        /// Takes the events added after the given count. Tests read the count just before an
        /// action, so only that action's events are checked.
        /// </summary>
        static List<string> EventsSince(Phone phone, int count) => phone.Events.Skip(count).ToList();

        [Fact]
        public async Task Evdanor_DeliveredMessage_ShowsNotificationAndBadge()
        {
            var phone = await Harness.LoginEvdanor();

            // A push with a title and body, sent while the app is in front, shows a notification,
            // and its "Badge" value sets the badge count.
            phone.DeliverPush(Data(("Badge", "3")), "Jäsenliitto", "Sinulle on uusi viesti");

            Assert.Contains("notification: Jäsenliitto: Sinulle on uusi viesti", phone.Events);
            Assert.Contains("badge: 3", phone.Events);
            Assert.Empty(phone.Errors);
        }

        [Fact]
        public async Task Garvivel_DeliveredMessage_ShowsNotificationAndBadge()
        {
            // The app is only on the login page, with no user signed in, and the push is still
            // shown.
            var phone = await Harness.StartGarvivel();
            phone.WaitForPage("LoginGarvivel");

            phone.DeliverPush(Data(("Badge", "1")), "Garvivel", "Näyttely alkaa");

            Assert.Contains("notification: Garvivel: Näyttely alkaa", phone.Events);
            Assert.Contains("badge: 1", phone.Events);
            Assert.Empty(phone.Errors);
        }

        [Fact]
        public async Task DataMessage_SetsTheBadgeWithoutANotification()
        {
            var phone = await Harness.StartEvdanor();
            phone.WaitForPage("LoginKirjautuminenEvdanor");

            // With no title or body, the push carries only data. It sets the badge, and no
            // notification event may appear.
            phone.DeliverPush(Data(("Badge", "5")));

            Assert.Contains("badge: 5", phone.Events);
            Assert.DoesNotContain(phone.Events, e => e.StartsWith("notification:"));
        }

        [Fact]
        public async Task Evdanor_LaunchFromNotification_OpensMessages()
        {
            var phone = await Harness.LoginEvdanor();
            // Home sends the app to the background before the push arrives.
            phone.Home();

            // In the background Android shows the message itself; its tap starts SplashActivity with the message id.
            phone.DeliverPush(Data(("Badge", "1")), "Jäsenliitto", "Lue viesti");
            Assert.Contains("Jäsenliitto: Lue viesti", phone.Notifications);
            phone.TapNotification();

            phone.WaitForPage("Viestit");
            // Tapping the notification removes it from the list.
            Assert.Empty(phone.Notifications);
            phone.Back();
            phone.WaitForPage("EtusivuEvdanor");
        }

        [Fact]
        public async Task Evdanor_LaunchFromNotification_OpensMessagesAfterLogin()
        {
            var phone = await Harness.StartEvdanor();
            phone.WaitForPage("LoginKirjautuminenEvdanor");
            // Back on the login page closes the app, so the notification tap has to start it
            // again. The member must then sign in before the messages page opens.
            phone.Back();
            Assert.True(phone.Closed);

            phone.DeliverPush(Data(), "Jäsenliitto", "Lue viesti");
            phone.TapNotification();

            phone.WaitForPage("LoginKirjautuminenEvdanor");
            phone.Type("txtUsername", Harness.EvdanorJasennumero);
            phone.Type("txtPassword", Harness.EvdanorSalasana);
            phone.Tap("btnKirjaudu");
            phone.WaitForPage("Viestit");
            phone.Back();
            phone.WaitForPage("EtusivuEvdanor");
        }

        [Fact]
        public async Task NotificationShownByTheApp_OpensMessages()
        {
            // On the screen the app shows the message itself; its notification starts SplashActivity with StartedFromPushNotification.
            foreach (var login in new Func<Task<Phone>>[] { () => Harness.LoginEvdanor(), Harness.LoginGarvivel })
            {
                var phone = await login();
                phone.DeliverPush(Data(), "Liitto", "Lue viesti");
                phone.TapNotification();
                phone.WaitForPage("Viestit");
            }
        }

        [Fact]
        public async Task Evdanor_NewToken_IsSentToTheServerAtTheNextLogin()
        {
            var phone = await Harness.StartEvdanor();
            phone.WaitForPage("LoginKirjautuminenEvdanor");

            // A unique token, so that the store can only hold it if this login sent it.
            var token = "evdanor-" + Guid.NewGuid().ToString("N");
            phone.NewToken(token);
            phone.Type("txtUsername", Harness.EvdanorJasennumero);
            phone.Type("txtPassword", Harness.EvdanorSalasana);
            phone.Tap("btnKirjaudu");
            phone.WaitForPage("EtusivuEvdanor");

            lock (Harness.Store)
                Assert.Equal(token, Harness.Store.Taho(101).PushToken);
        }

        [Fact]
        public async Task Garvivel_NewToken_IsKeptButNotSent_PushMessagesOff()
        {
            var phone = await Harness.StartGarvivel();
            phone.WaitForPage("LoginGarvivel");
            // Cleared first, so that the null checked at the end shows this login sent nothing.
            lock (Harness.Store)
                Harness.Store.Taho(201).PushToken = null;

            phone.NewToken("garvivel-token");
            // The new token is kept on the device even though it is never sent.
            Assert.Equal("garvivel-token", phone.Invoke(() => KiltaMobiili.Settings.PersistentSettings.DeviceToken));
            phone.Type("txtJasennumero", Harness.GarvivelJasennumero);
            phone.Type("txtSukunimi", Harness.GarvivelSukunimi);
            phone.Pick("dtpSyntymaaika", Harness.GarvivelSyntymaaika);
            phone.Tap("btnLogin");
            phone.WaitForPage("SyotaKoodi");
            phone.Type("txtKoodi", Harness.LastCode);
            phone.Tap("btnKirjaudu");
            phone.WaitForPage("EtusivuGarvivel");

            lock (Harness.Store)
                Assert.Null(Harness.Store.Taho(201).PushToken);
        }

        [Fact]
        public async Task Garvivel_Poller_NotifiesMessagesAddedOnTheServer()
        {
            var phone = await Harness.LoginGarvivel();
            int seen;
            // Counts the messages meant for everyone (TahoId null) or for Taho 201. With, say, two
            // general messages and one for 201, seen is 3, and the boot notification must read
            // "Lukemattomia viestejä 3 kpl.".
            lock (Harness.Store)
                seen = Harness.Store.Mobiiliviestit.Count(v => v.TahoId == null || v.TahoId == 201);

            // Boot: the receiver starts the service, which fetches every message (none cached yet) and schedules itself.
            phone.Boot();
            Assert.Contains($"notification: Lukemattomia viestejä {seen} kpl.: Käy lukemassa saapuneet viestit", phone.Events);
            Assert.Contains($"badge: {seen}", phone.Events);

            var added = new ViestiS { TahoId = 201, Otsikko = "Kokous", Viesti = "Syyskokous torstaina.", Lahettaja = "Garvivel Etelä", Luotu = DateTime.Now };
            lock (Harness.Store)
            {
                // The next id is taken inside the lock, so no other writer can take the same id
                // before the message is added.
                added.Id = Store.Seuraava(Harness.Store.Mobiiliviestit, v => v.Id);
                Harness.Store.Mobiiliviestit.Add(added);
            }
            try
            {
                int before = phone.Events.Count;
                // Exactly one alarm is pending, the one the poller set at boot.
                Assert.Equal(1, phone.FireAlarms());
                var events = EventsSince(phone, before);
                // Only the added message is newer than those cached at boot, so the count is 1.
                Assert.Contains("notification: Lukemattomia viestejä 1 kpl.: Käy lukemassa saapuneet viestit", events);
                Assert.Contains("badge: 1", events);

                // Nothing new since the last message cached: no notification.
                before = phone.Events.Count;
                // A second alarm with nothing new must give no notification.
                phone.FireAlarms();
                Assert.DoesNotContain(EventsSince(phone, before), e => e.StartsWith("notification:"));
                Assert.Empty(phone.Errors);

                // Its tap opens the messages.
                phone.TapNotification();
                phone.WaitForPage("Viestit");
            }
            finally
            {
                // Removes the added message so later counts of Mobiiliviestit match the seed.
                lock (Harness.Store)
                    Harness.Store.Mobiiliviestit.Remove(added);
            }
        }

        [Fact]
        public async Task Garvivel_Poller_NotifiesAfterARestart_WithTheAppNotRunning()
        {
            var phone = await Harness.LoginGarvivel();
            // Closing the app first means the boot below runs the poller without the app's pages.
            phone.Back();
            Assert.True(phone.Closed);

            // The restart ends the closed app's process: the poller runs with no Forms context.
            phone.Boot();
            Assert.Contains(phone.Events, e => e.StartsWith("notification: Lukemattomia viestejä"));
            Assert.Contains(phone.Events, e => e.StartsWith("badge: "));
            Assert.Empty(phone.Errors);
        }

        [Fact]
        public async Task Garvivel_Poller_WaitsForTheNetwork()
        {
            var phone = await Harness.LoginGarvivel();
            // Offline at boot, the poller gives no notification. After the network returns, the
            // next alarm fetches and notifies.
            phone.Online = false;

            phone.Boot();
            Assert.DoesNotContain(phone.Events, e => e.StartsWith("notification:"));

            phone.Online = true;
            int before = phone.Events.Count;
            phone.FireAlarms();
            Assert.Contains(EventsSince(phone, before), e => e.StartsWith("notification: Lukemattomia viestejä"));
        }

        [Fact]
        public async Task Garvivel_Poller_NeedsASignedInUser()
        {
            var phone = await Harness.StartGarvivel();
            phone.WaitForPage("LoginGarvivel");

            // With nobody signed in, boot gives no notification, but the poller still sets its
            // alarm.
            phone.Boot();

            Assert.DoesNotContain(phone.Events, e => e.StartsWith("notification:"));
            Assert.Contains(phone.Events, e => e.StartsWith("alarm set: fi.Britefen.RalmezaMobiilijasenkortti"));
            Assert.Empty(phone.Errors);
        }

        [Fact]
        public async Task Evdanor_Renderers_SetTheNativeViewsOfTheLoginPage()
        {
            var phone = await Harness.StartEvdanor();
            phone.WaitForPage("LoginKirjautuminenEvdanor");

            // CustomEntryRenderer: the brand's border, and digits only for the numeric member number.
            var username = phone.NativeView("txtUsername");
            // NativeView describes the native view as text. The member-number entry limits keys to
            // digits and separators, and the password entry sets no key limit.
            Assert.Contains("border 2", username);
            Assert.Contains("keys 1234567890,.", username);
            Assert.DoesNotContain("keys", phone.NativeView("txtPassword"));
            // CustomButtonRenderer: the button's colours.
            Assert.Contains("background", phone.NativeView("btnKirjaudu"));
            Assert.Empty(phone.Errors);
        }

        [Fact]
        public async Task Garvivel_Renderers_SetTheNativeViewsOfTheLoginPage()
        {
            var phone = await Harness.StartGarvivel();
            phone.WaitForPage("LoginGarvivel");

            // CustomDatePickerRenderer, registered for CustomDatePicker: its border.
            Assert.Contains("border", phone.NativeView("dtpSyntymaaika"));
            Assert.Empty(phone.Errors);
        }

        [Fact]
        public async Task PaymentWebView_PostsItsParametersAndReportsNavigation()
        {
            var phone = await Harness.LoginEvdanor();
            // The address carries ktcancel=1, which the page treats as a cancel address once the
            // renderer reports the navigation.
            var url = Harness.Server.ApiUrl + "maksu?ktcancel=1";

            // The page is pushed inside phone.Invoke with its title, address and two POST
            // parameters.
            phone.Invoke(() => phone.App.MainPage.Navigation.PushAsync(new PaymentWebViewPage("Maksu", url, Data(("summa", "10"), ("viite", "123")))));

            // The page hears the navigation from the renderer's client: a cancel address shows its alert and leaves the page.
            var screen = phone.WaitFor("alert");
            // The renderer posts the parameters to the address and records the request as a "web:
            // POST" event.
            Assert.Contains($"web: POST {url}", phone.Events);
            // The alert's button label comes from the language labels, read inside Invoke.
            // Answering it leaves the page, and the front page is shown again with no
            // PaymentWebViewPage left on the stack.
            phone.Answer(phone.Invoke(() => KiltaMobiili.Language.LanguageManager.Labels.Ok));
            phone.WaitForPage("EtusivuEvdanor");
            Assert.DoesNotContain(phone.Pages(), p => p is PaymentWebViewPage);
        }
    }
}
