// Stands in for Android's start of an app: reads the head's AndroidManifest.xml (package and versionName;
// the head embeds it, see Head.targets), creates the activity marked [Activity(MainLauncher = true)] and
// runs its lifecycle on the phone's main thread. Run is the program entry of a head built as a program: it
// starts the head and then reads touch commands from standard input.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.App;
using Android.Content;

namespace AndroidPhone
{
    public static class Launcher
    {
        static readonly XNamespace android = "http://schemas.android.com/apk/res/android";

        /// <summary>Starts the head on a new phone; returns once its first page shows. Throws what the start threw.</summary>
        /// <param name="head">The head assembly (holds the activities and, embedded, its AndroidManifest.xml).</param>
        /// <param name="manifestPath">A manifest file to read instead of the embedded one.</param>
        /// <param name="output">Where the screen and events are printed (standard output when null).</param>
        public static Phone Start(Assembly head, string manifestPath = null, TextWriter output = null)
        {
            var manifest = ReadManifest(head, manifestPath);
            var package = (string)manifest?.Root?.Attribute("package") ?? head.GetName().Name.ToLowerInvariant();
            var version = (string)manifest?.Root?.Attribute(android + "versionName") ?? "1.0";
            var launcher = MainLauncher(head);
            FormsPlatform.ForgetEarlierApp();
            // The app's personal folder (its files dir on Android) is always there.
            Environment.GetFolderPath(Environment.SpecialFolder.Personal, Environment.SpecialFolderOption.Create);
            var phone = new Phone(head, package, version, output ?? Console.Out);
            phone.Invoke(() => phone.StartActivityNow(new Intent(Intent.ActionMain) { Component = launcher }));
            phone.Invoke(() => { });
            if (phone.Errors.Count > 0)
            {
                phone.Quit();
                throw new InvalidOperationException("the app crashed at start:\n" + phone.Errors[0]);
            }
            return phone;
        }

        /// <summary>The head's activity marked [Activity(MainLauncher = true)], which the launcher starts.</summary>
        internal static Type MainLauncher(Assembly head) =>
            head.GetTypes().FirstOrDefault(t => typeof(Activity).IsAssignableFrom(t) && t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true)
                ?? throw new InvalidOperationException($"{head.GetName().Name} has no activity marked [Activity(MainLauncher = true)]");

        /// <summary>The program entry of a head: starts it, then runs the commands read from standard input until quit or end of input.</summary>
        public static int Run(Assembly head, string[] args)
        {
            Phone phone;
            try
            {
                phone = Start(head, args.FirstOrDefault(a => a.EndsWith(".xml", StringComparison.OrdinalIgnoreCase)));
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e.Message);
                return 1;
            }
            phone.ExitOnClose = true;
            phone.Print(Phone.Help);
            for (string line; (line = Console.ReadLine()) != null;)
            {
                try { phone.Run(line); }
                catch (Exception e) { phone.Print("?? " + e.Message); }
            }
            phone.Invoke(() => { });
            phone.Quit();
            return 0;
        }

        static XDocument ReadManifest(Assembly head, string path)
        {
            if (path != null)
                return XDocument.Load(path);
            using var stream = head.GetManifestResourceStream("AndroidManifest.xml");
            return stream == null ? null : XDocument.Load(stream);
        }
    }
}
