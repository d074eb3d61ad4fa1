// The test harness: one in-process server stand-in (stubs/Server) and a brand's head started on the
// phone stand-in (stubs/Android), as a user would start the app.
//
//   var phone = await Harness.LoginEvdanor();          // or StartEvdanor() to stay on the login page
//   phone.Tap("Jäsentiedot"); phone.WaitFor("Maija");  // drive the app's own pages (see Phone)
//   Assert.Equal(..., Harness.Store.Tahot.First(...)); // the server's store (lock it while reading)
//
// Each start quits the previous phone and gives the app a fresh device (preferences in
// KILTA_DEVICE_DIR, SQLite in a fresh HOME) unless sameDevice is true (a restart of the app on
// the same phone). The server keeps its store across tests; NewServer() starts a fresh one.
using System;
using System.Globalization;
using System.IO;
using System.Threading.Tasks;
using AndroidPhone;
using Server;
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
            Phone = Launcher.Start(mainActivity.Assembly, Path.Combine(RepoRoot, headFolder, "Properties", "AndroidManifest.xml"), output);
            return Phone;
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
