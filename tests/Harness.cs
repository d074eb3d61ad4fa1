// The test harness: one in-process server stand-in (stubs/Server) and a brand's head started on the
// phone stand-in (stubs/Android), as a user would start the app.
//
//   var phone = await Harness.LoginEvdanor();          // or StartEvdanor() to stay on the login page
//   phone.Tap("Jäsentiedot"); phone.WaitForPage("Jasentiedot"); phone.WaitFor("Maija");
//   Assert.Equal(..., Harness.Store.Tahot.First(...)); // the server's store (lock it while reading)
// (Phone: Screen, Tap, Type, Pick, Answer, Back, WaitFor, Invoke, Events, Errors; Harness.Log: all printed.)
//
// Each start quits the previous phone and gives the app a fresh device (preferences in
// KILTA_DEVICE_DIR, SQLite in a fresh HOME) unless sameDevice is true (a restart of the app on
// the same phone). The server keeps its store across tests; NewServer() starts a fresh one.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using AndroidPhone;
using KiltaMobiili.AppComponents;
using KiltaMobiili.Asetukset;
using Server;
using Xamarin.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public static class Harness
    {
        /// <summary>Evdanor seed member (Maija Meikäläinen): member number and password.</summary>
        public const string EvdanorJasennumero = "100101";
        public const string EvdanorSalasana = "kissa101";

        /// <summary>Garvivel seed card user (Kalle Kuljettaja): member number, surname, birth date (d.M.yyyy); the one-time code comes from LastCode.</summary>
        public const string GarvivelJasennumero = "200201";
        public const string GarvivelSukunimi = "Kuljettaja";
        public const string GarvivelSyntymaaika = "15.6.1970";

        static RunningServer server;

        /// <summary>The phone started last (null before the first start).</summary>
        public static Phone Phone { get; private set; }

        /// <summary>The running server (started by the first Start...; see NewServer).</summary>
        public static RunningServer Server => server;

        /// <summary>The server's store (lock it while reading or changing it).</summary>
        public static Store Store => server?.Store;

        /// <summary>The last one-time code the server sent (Garvivel's SMS), or null.</summary>
        public static string LastCode => server?.LastCode;

        /// <summary>What the phones printed (screens, events, "!!" crashes) since the test run began.</summary>
        public static string Log { get { lock (output) return output.ToString(); } }

        static readonly StringWriter output = new StringWriter();

        /// <summary>The folder of the current device (preferences.json, and home/ holding the SQLite database).</summary>
        public static string DeviceDir { get; private set; }

        /// <summary>Stops the running server and starts one with a fresh store from the seed.</summary>
        public static async Task<RunningServer> NewServer()
        {
            if (server != null)
                await server.StopAsync();
            server = null;
            return await EnsureServer();
        }

        static async Task<RunningServer> EnsureServer()
        {
            if (server == null)
            {
                server = await StubServer.StartAsync();
                Environment.SetEnvironmentVariable("KILTA_WEBAPI_URL", server.ApiUrl);
                Environment.SetEnvironmentVariable("KILTA_FEED_URL", server.FeedUrl);
            }
            return server;
        }

        /// <param name="culture">The phone's language and region (Java.Util.Locale.Default).</param>
        /// <param name="sameDevice">Keep the previous device's preferences and database.</param>
        public static Task<Phone> StartEvdanor(string culture = "fi-FI", bool sameDevice = false) =>
            Start(typeof(Evdanor.Droid.MainActivity), "009_KiltaMobiiliDroid", culture, sameDevice);

        /// <inheritdoc cref="StartEvdanor"/>
        public static Task<Phone> StartGarvivel(string culture = "fi-FI", bool sameDevice = false) =>
            Start(typeof(Garvivel.Droid.MainActivity), "006_KiltaMobiiliDroid", culture, sameDevice);

        static async Task<Phone> Start(Type mainActivity, string headFolder, string culture, bool sameDevice)
        {
            await EnsureServer();
            Phone?.Quit();
            Phone = null;
            if (!sameDevice || DeviceDir == null)
            {
                DeviceDir = Path.Combine(Path.GetTempPath(), "kilta-tests", Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(Path.Combine(DeviceDir, "home"));
            }
            Environment.SetEnvironmentVariable("KILTA_DEVICE_DIR", DeviceDir);
            Environment.SetEnvironmentVariable("HOME", Path.Combine(DeviceDir, "home"));
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.DefaultThreadCurrentUICulture = new CultureInfo(culture);
            ForgetEarlierApp();
            Phone = Launcher.Start(mainActivity.Assembly, Path.Combine(RepoRoot, headFolder, "Properties", "AndroidManifest.xml"), output);
            return Phone;
        }

        /// <summary>Starts Evdanor, signs a member (the seed member unless told) in on LoginKirjautuminenEvdanor and waits for the front page.</summary>
        public static async Task<Phone> LoginEvdanor(string jasennumero = EvdanorJasennumero, string salasana = EvdanorSalasana)
        {
            var phone = await StartEvdanor();
            phone.WaitForPage("LoginKirjautuminenEvdanor");
            phone.Type("txtUsername", jasennumero);
            phone.Type("txtPassword", salasana);
            phone.TapWhenEnabled("btnKirjaudu");
            phone.WaitForPage("EtusivuEvdanor");
            return phone;
        }

        /// <summary>Starts Garvivel, enters the seed user's details on LoginGarvivel and the one-time code on SyotaKoodi, and waits for the front page.</summary>
        public static async Task<Phone> LoginGarvivel()
        {
            var phone = await StartGarvivel();
            phone.WaitForPage("LoginGarvivel");
            phone.Type("txtJasennumero", GarvivelJasennumero);
            phone.Type("txtSukunimi", GarvivelSukunimi);
            phone.Pick("dtpSyntymaaika", GarvivelSyntymaaika);
            phone.TapWhenEnabled("btnLogin");
            phone.WaitForPage("SyotaKoodi");
            phone.Type("txtKoodi", LastCode);
            phone.TapWhenEnabled("btnKirjaudu");
            phone.WaitForPage("EtusivuGarvivel");
            return phone;
        }

        /// <summary>Pushes a page on top of the current one, as the app's menus do (for pages no menu of the brands shows).</summary>
        public static void Avaa(Phone phone, Func<Page> sivu) =>
            phone.Invoke(() => { phone.App.MainPage.Navigation.PushAsync(sivu()); });

        /// <summary>Pushes the page that a getter of the app's PageManager creates.</summary>
        public static void Avaa(Phone phone, Func<PageManager, Page> sivu) =>
            Avaa(phone, () => sivu(AsetuksetBase.HaeAsetukset().PageManager));

        /// <summary>Reads or changes the server's store under its lock.</summary>
        public static T Palvelimella<T>(Func<Store, T> f)
        {
            lock (Store)
                return f(Store);
        }

        /// <inheritdoc cref="Palvelimella{T}"/>
        public static void Palvelimella(Action<Store> f) => Palvelimella(s => { f(s); return 0; });

        /// <summary>Waits until <paramref name="arvo"/> gives a value (not null) and returns it; throws TimeoutException.</summary>
        public static T Odota<T>(Func<T> arvo, double sekunnit = 10) where T : class
        {
            var loppu = DateTime.UtcNow.AddSeconds(sekunnit);
            while (true)
            {
                var tulos = arvo();
                if (tulos != null)
                    return tulos;
                if (DateTime.UtcNow > loppu)
                    throw new TimeoutException("the value did not come");
                Thread.Sleep(50);
            }
        }

        /// <summary>Waits until the condition holds; throws TimeoutException.</summary>
        public static void Odota(Func<bool> ehto, double sekunnit = 10) => Odota(() => ehto() ? "" : null, sekunnit);

        /// <summary>Taps the target once it is enabled (a page may enable its buttons when its start work is done).</summary>
        public static void TapWhenEnabled(this Phone phone, string target, TimeSpan? timeout = null)
        {
            var end = DateTime.UtcNow + (timeout ?? TimeSpan.FromSeconds(10));
            while (true)
            {
                if (phone.Errors.Count > 0)
                    throw new InvalidOperationException("the app crashed:\n" + phone.Errors[0]);
                try
                {
                    phone.Tap(target);
                    return;
                }
                catch (InvalidOperationException e) when (e.Message.EndsWith("is disabled") && DateTime.UtcNow < end)
                {
                    Thread.Sleep(50);
                }
            }
        }

        /// <summary>The shown pages, outermost first: the top modal (or the main page), then the current page of each navigation or tabbed page.</summary>
        public static IReadOnlyList<Page> Pages(this Phone phone) => phone.Invoke(() =>
        {
            var pages = new List<Page>();
            var root = phone.App?.MainPage;
            var modals = root?.Navigation.ModalStack;
            for (var page = modals?.Count > 0 ? modals[modals.Count - 1] : root; page != null;
                 page = page is NavigationPage n ? n.CurrentPage : page is MultiPage<Page> m ? m.CurrentPage : null)
                pages.Add(page);
            return pages;
        });

        /// <summary>Waits until a page of the type so named (e.g. "EtusivuEvdanor") shows and returns it; throws TimeoutException with the screen.</summary>
        public static Page WaitForPage(this Phone phone, string typeName, TimeSpan? timeout = null)
        {
            var end = DateTime.UtcNow + (timeout ?? TimeSpan.FromSeconds(10));
            while (true)
            {
                if (phone.Errors.Count > 0)
                    throw new InvalidOperationException("the app crashed:\n" + phone.Errors[0]);
                var page = phone.Pages().FirstOrDefault(p => p.GetType().Name == typeName);
                if (page != null)
                    return page;
                if (DateTime.UtcNow > end)
                    throw new TimeoutException($"{typeName} did not show; the pages: {string.Join(" > ", phone.Pages().Select(p => p.GetType().Name))}; the screen:\n{phone.Screen()}");
                Thread.Sleep(50);
            }
        }

        /// <summary>The app's assemblies (and the package stand-ins) whose static state a new process would not have.</summary>
        static readonly HashSet<string> appAssemblies = new HashSet<string>
        {
            "KiltaMobiili", "KiltaMobiili.WebApi", "KiltaMobiili.DAL", "SQLiteRepository", "Garvivel", "evdanor",
            "Garvivel.Droid", "Evdanor.Droid", "Packages",
        };

        /// <summary>On the phone each start is a new process: the earlier app's static state (signed-in user,
        /// OAuth session, settings, caches) goes. Fields that a type initialiser sets
        /// (constants, locks, bindable properties) stay; the others go back to their defaults.</summary>
        static void ForgetEarlierApp()
        {
            const BindingFlags S = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            foreach (var type in AppDomain.CurrentDomain.GetAssemblies().Where(a => appAssemblies.Contains(a.GetName().Name))
                         .SelectMany(a => a.GetTypes()).Where(t => !t.ContainsGenericParameters))
            {
                var il = type.TypeInitializer?.GetMethodBody()?.GetILAsByteArray() ?? Array.Empty<byte>();
                var setByInitialiser = Enumerable.Range(0, Math.Max(0, il.Length - 4)).Where(i => il[i] == 0x80) // stsfld <token>
                    .Select(i => BitConverter.ToInt32(il, i + 1)).ToHashSet();
                foreach (var field in type.GetFields(S).Where(f => !f.IsLiteral && !f.IsInitOnly && !setByInitialiser.Contains(f.MetadataToken)))
                {
                    try { field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null); }
                    catch (Exception e) { lock (output) output.WriteLine($"(harness: {type}.{field.Name} kept: {e.GetBaseException().Message})"); }
                }
            }
        }

        static string RepoRoot
        {
            get
            {
                var dir = new DirectoryInfo(AppContext.BaseDirectory);
                while (dir != null && !File.Exists(Path.Combine(dir.FullName, "KiltaMobiili.sln")))
                    dir = dir.Parent;
                return dir?.FullName ?? throw new DirectoryNotFoundException("KiltaMobiili.sln not found above " + AppContext.BaseDirectory);
            }
        }
    }
}
