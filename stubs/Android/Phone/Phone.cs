// Stands in for the Android phone the heads run on: it runs the activities, shows the app's pages on
// the terminal (a page is printed when the app navigates to it), takes touch as text commands, shows
// alerts and action sheets, grants permission requests, keeps the clipboard and the contacts written to
// it, and prints and records toasts, snackbars, notifications, badges and started intents.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;

namespace AndroidPhone
{
    public sealed class Phone
    {
        /// <summary>The phone the last started head runs on.</summary>
        public static Phone Current { get; private set; }

        internal readonly MainThread Main;
        internal readonly Android.App.Application AppContext = new Android.App.Application();
        internal bool ExitOnClose;
        readonly TextWriter output;
        readonly List<string> events = new List<string>(), errors = new List<string>();
        readonly List<Activity> activities = new List<Activity>();
        readonly HashSet<string> granted = new HashSet<string>();
        readonly List<IReadOnlyDictionary<string, string>> contacts = new List<IReadOnlyDictionary<string, string>>();
        readonly List<Dialog> dialogs = new List<Dialog>();
        readonly HashSet<Timer> timers = new HashSet<Timer>();
        readonly ConditionalWeakTable<VisualElement, object> renderers = new ConditionalWeakTable<VisualElement, object>();
        static readonly object noRenderer = new object();
        List<Page> shown = new List<Page>();

        internal Phone(Assembly head, string packageName, string versionName, TextWriter output)
        {
            Head = head;
            PackageName = packageName;
            VersionName = versionName;
            this.output = output;
            Main = new MainThread(Crashed, () => { if (App != null && !Closed) CheckNavigation(); });
            Current = this;
        }

        public Assembly Head { get; }
        public string PackageName { get; }
        public string VersionName { get; }

        /// <summary>The Forms app the head loaded (null until LoadApplication).</summary>
        public Xamarin.Forms.Application App { get; private set; }

        public bool Closed { get; private set; }

        /// <summary>Whether the phone has a network connection (true).</summary>
        public bool Online { get; set; } = true;

        /// <summary>Whether the keyguard reports a screen lock (true).</summary>
        public bool DeviceSecure { get; set; } = true;

        /// <summary>Whether the user allows the permissions the app asks for (true).</summary>
        public bool GrantPermissions { get; set; } = true;

        /// <summary>The clipboard's text.</summary>
        public string Clipboard { get; internal set; }

        /// <summary>Contacts the app saved: GivenName, FamilyName, Phone, Email.</summary>
        public IReadOnlyList<IReadOnlyDictionary<string, string>> Contacts { get { lock (contacts) return contacts.ToArray(); } }

        /// <summary>One line per toast, snackbar, notification, badge, clipboard copy, contact, permission answer, web load and started intent.</summary>
        public IReadOnlyList<string> Events { get { lock (events) return events.ToArray(); } }

        /// <summary>Exceptions the app let escape on the main thread (the phone would have shown a crash).</summary>
        public IReadOnlyList<string> Errors { get { lock (errors) return errors.ToArray(); } }

        // ---- touch ------------------------------------------------------------------------------

        /// <summary>The current page (and open dialog) as text.</summary>
        public string Screen() => Main.Invoke(() => Build().Text + DialogText());

        /// <summary>Taps a button, toolbar item, tab, list row or tappable element by its text or x:Name; with a dialog open, answers it.</summary>
        public void Tap(string target) => Main.Invoke(() =>
        {
            if (TopDialog() != null)
                return Answer(target, false);
            var screen = Build();
            var hit = Target.Find(screen.Targets, target) ?? throw new InvalidOperationException($"nothing to tap called \"{target}\" on:\n{screen.Text}");
            hit.Act();
            return 0;
        });

        /// <summary>Types text into an entry or editor (by x:Name, AutomationId or placeholder).</summary>
        public void Type(string name, string text) => Main.Invoke(() =>
        {
            var element = Find(name);
            if (!(element is InputView input))
                throw new InvalidOperationException($"\"{name}\" is not a text field");
            if (!input.IsEnabled || input.IsReadOnly)
                throw new InvalidOperationException($"\"{name}\" does not take text");
            FormsPlatform.SetFocused(input, true);
            input.Text = text;
            FormsPlatform.SetFocused(input, false);
            return 0;
        });

        /// <summary>Picks a value in a picker (its item text), date picker, time picker or check box (on/off).</summary>
        public void Pick(string name, string value) => Main.Invoke(() =>
        {
            var element = (VisualElement)Find(name);
            if (!element.IsEnabled)
                throw new InvalidOperationException($"\"{name}\" is disabled");
            FormsPlatform.SetFocused(element, true);
            switch (element)
            {
                case Picker p:
                    var index = p.Items.IndexOf(Target.Find(p.Items.Select(i => new Target { Own = new[] { i } }), value)?.Own[0]);
                    if (index < 0)
                        throw new InvalidOperationException($"\"{name}\" has no \"{value}\" ({string.Join(" | ", p.Items)})");
                    p.SelectedIndex = index;
                    break;
                case DatePicker d:
                    d.Date = DateTime.TryParseExact(value, new[] { "d.M.yyyy", "yyyy-MM-dd" }, CultureInfo.InvariantCulture, DateTimeStyles.None, out var date) ||
                             DateTime.TryParse(value, CultureInfo.CurrentCulture, DateTimeStyles.None, out date)
                        ? date.Date : throw new InvalidOperationException($"not a date: {value}");
                    break;
                case TimePicker t:
                    t.Time = TimeSpan.Parse(value, CultureInfo.InvariantCulture);
                    break;
                case CheckBox c:
                    c.IsChecked = IsOn(value);
                    break;
                default:
                    throw new InvalidOperationException($"nothing to pick in \"{name}\"");
            }
            FormsPlatform.SetFocused(element, false);
            return 0;
        });

        /// <summary>Answers the open alert or action sheet with one of its buttons.</summary>
        public void Answer(string button) => Main.Invoke(() => Answer(button, false));

        /// <summary>The back key: closes a dialog, pops a page or modal, or at the first page closes the app.</summary>
        public void Back() => Main.Invoke(() =>
        {
            if (TopDialog() != null)
                return Answer(null, true);
            var root = App.MainPage;
            var modals = root.Navigation.ModalStack;
            if (modals.Count > 0)
            {
                if (!modals[modals.Count - 1].SendBackButtonPressed())
                    root.Navigation.PopModalAsync();
            }
            else if (!root.SendBackButtonPressed())
                Close("back on the first page");
            return 0;
        });

        /// <summary>Waits until the text (ignoring case) shows on the screen; returns the screen, or throws TimeoutException with it.</summary>
        public string WaitFor(string text, TimeSpan? timeout = null)
        {
            var end = DateTime.UtcNow + (timeout ?? TimeSpan.FromSeconds(10));
            while (true)
            {
                var screen = Screen();
                if (screen.Contains(text, StringComparison.OrdinalIgnoreCase))
                    return screen;
                if (DateTime.UtcNow > end)
                    throw new TimeoutException($"\"{text}\" did not show; the screen:\n{screen}");
                Thread.Sleep(50);
            }
        }

        /// <summary>Runs code on the phone's main thread (to read or change app state safely).</summary>
        public T Invoke<T>(Func<T> func) => Main.Invoke(func);

        public void Invoke(Action action) => Main.Invoke(() => { action(); return 0; });

        /// <summary>One command as typed on standard input: screen, tap, type, pick, answer, back, wait, quit.</summary>
        public void Run(string commandLine)
        {
            var line = commandLine.Trim();
            var verb = line.Split(' ')[0].ToLowerInvariant();
            var rest = line.Substring(verb.Length).Trim();
            string first = rest, second = "";
            if (rest.StartsWith("\"") && rest.IndexOf('"', 1) > 0)
            {
                first = rest.Substring(1, rest.IndexOf('"', 1) - 1);
                second = rest.Substring(rest.IndexOf('"', 1) + 1).Trim();
            }
            else if (rest.Contains(' '))
            {
                first = rest.Substring(0, rest.IndexOf(' '));
                second = rest.Substring(first.Length + 1).Trim();
            }
            if (second.Length > 1 && second.StartsWith("\"") && second.EndsWith("\""))
                second = second.Substring(1, second.Length - 2);
            switch (verb)
            {
                case "": break;
                case "screen": Print(Screen()); break;
                case "tap": Tap(rest); break;
                case "type": Type(first, second); break;
                case "pick": Pick(first, second); break;
                case "answer": Answer(rest); break;
                case "back": Back(); break;
                case "wait": WaitFor(rest); break;
                case "quit": Quit(); break;
                default: throw new InvalidOperationException(Help);
            }
        }

        internal const string Help = "commands: screen | tap <text or name> | type <name> <text> | pick <name> <value> | answer <button> | back | wait <text> | quit";

        /// <summary>Closes the app (its activities stop) and stops the phone.</summary>
        public void Quit()
        {
            if (!Closed)
                Main.Invoke(() => { Close(null); return 0; });
            Main.Quit();
        }

        // ---- showing the app ------------------------------------------------------------------------

        /// <summary>LoadApplication: the phone shows the app's pages from now on.</summary>
        internal void Show(Xamarin.Forms.Application app)
        {
            Unsubscribe();
            App = app;
            MessagingCenter.Subscribe<Page, AlertArguments>(this, Page.AlertSignalName, (_, a) => Open(new Dialog
            {
                Kind = "alert", Title = a.Title, Message = a.Message,
                Buttons = new[] { a.Accept, a.Cancel }.Where(b => b != null).ToArray(),
                Resolve = b => a.SetResult(b != null && b == a.Accept),
            }));
            MessagingCenter.Subscribe<Page, ActionSheetArguments>(this, Page.ActionSheetSignalName, (_, a) => Open(new Dialog
            {
                Kind = "action sheet", Title = a.Title,
                Buttons = (a.Buttons ?? Enumerable.Empty<string>()).Append(a.Destruction).Append(a.Cancel).Where(b => b != null).ToArray(),
                Resolve = b => a.SetResult(b),
            }));
            CheckNavigation();
        }

        void Unsubscribe()
        {
            MessagingCenter.Unsubscribe<Page, AlertArguments>(this, Page.AlertSignalName);
            MessagingCenter.Unsubscribe<Page, ActionSheetArguments>(this, Page.ActionSheetSignalName);
        }

        /// <summary>The shown pages, outermost first: the top modal or the main page, then the current page of each container.</summary>
        List<Page> Chain()
        {
            var chain = new List<Page>();
            var root = App?.MainPage;
            if (root == null)
                return chain;
            var modals = root.Navigation.ModalStack;
            for (var page = modals.Count > 0 ? modals[modals.Count - 1] : root; page != null;)
            {
                chain.Add(page);
                page = page switch
                {
                    NavigationPage n => n.CurrentPage,
                    MultiPage<Page> m => m.CurrentPage,
                    _ => null,
                };
            }
            return chain;
        }

        /// <summary>When the app has navigated: the pages that went get Disappearing, the new ones Appearing, and the screen is printed.</summary>
        void CheckNavigation()
        {
            var chain = Chain();
            if (chain.SequenceEqual(shown))
                return;
            var old = shown;
            shown = chain;
            foreach (var page in Enumerable.Reverse(old).Where(p => !chain.Contains(p)))
                page.SendDisappearing();
            foreach (var page in chain)
            {
                page.IsPlatformEnabled = true;
                EnsureRenderer(page);
            }
            if (chain.Count > 0)
                chain[0].Layout(new Rectangle(0, 0, 360, 780));
            foreach (var page in chain.Where(p => !old.Contains(p)))
                page.SendAppearing();
            Print(Build().Text + DialogText());
        }

        ScreenContent Build()
        {
            CheckNavigation();
            var root = App?.MainPage;
            return new ScreenBuilder(this).Build(shown, root != null && root.Navigation.ModalStack.Count > 0);
        }

        Element Find(string name)
        {
            var screen = Build();
            return Target.Find(screen.Inputs, name)?.Element ?? throw new InvalidOperationException($"no field called \"{name}\" on:\n{screen.Text}");
        }

        static bool IsOn(string value) => new[] { "on", "true", "yes", "x", "1" }.Contains(value.Trim().ToLowerInvariant());

        /// <summary>Creates the exported renderer for the element (registered for its type or the nearest base type) and hands it the element.</summary>
        internal void EnsureRenderer(VisualElement element)
        {
            if (renderers.TryGetValue(element, out _))
                return;
            object renderer = noRenderer;
            var type = Registrar.Registered.GetHandlerType(element.GetType());
            if (type != null && typeof(IRenderer).IsAssignableFrom(type))
            {
                renderers.Add(element, renderer);
                try
                {
                    renderer = Activator.CreateInstance(type, Forms.Context);
                    renderers.AddOrUpdate(element, renderer);
                    ((IRenderer)renderer).SetElement(element);
                    ((Android.Views.View)renderer).Layout(0, 0, 1080, 2340);
                }
                catch (Exception e)
                {
                    Crashed(e is TargetInvocationException t && t.InnerException != null ? t.InnerException : e);
                }
            }
            else
                renderers.Add(element, renderer);
        }

        internal Android.Views.View NativeViewOf(VisualElement element) =>
            renderers.TryGetValue(element, out var r) && r is IRenderer renderer ? renderer.NativeView : null;

        // ---- dialogs ----------------------------------------------------------------------------------

        sealed class Dialog
        {
            public string Kind, Title, Message;
            public string[] Buttons;
            public Action<string> Resolve;
        }

        void Open(Dialog dialog)
        {
            lock (dialogs)
                dialogs.Add(dialog);
            Print(DialogText());
        }

        Dialog TopDialog()
        {
            lock (dialogs)
                return dialogs.LastOrDefault();
        }

        int Answer(string button, bool cancel)
        {
            var dialog = TopDialog() ?? throw new InvalidOperationException("no dialog is open");
            var choice = cancel ? null : Target.Find(dialog.Buttons.Select(b => new Target { Own = new[] { b } }), button)?.Own[0]
                ?? throw new InvalidOperationException($"the {dialog.Kind} has no \"{button}\" ({string.Join(" | ", dialog.Buttons)})");
            lock (dialogs)
                dialogs.Remove(dialog);
            dialog.Resolve(choice);
            return 0;
        }

        string DialogText()
        {
            var d = TopDialog();
            if (d == null)
                return "";
            var lines = new List<string> { $"\n+-- {d.Kind}: {d.Title}" };
            if (!string.IsNullOrEmpty(d.Message))
                lines.Add("| " + d.Message.Replace("\n", "\n| "));
            lines.Add("| " + string.Join("  ", d.Buttons.Select(b => $"[ {b} ]")));
            return string.Join("\n", lines);
        }

        // ---- Android's side ---------------------------------------------------------------------------

        internal static void Record(string line)
        {
            var phone = Current;
            if (phone == null)
                return;
            lock (phone.events)
                phone.events.Add(line);
            phone.Print(line);
        }

        internal void Print(string text)
        {
            lock (output)
            {
                output.WriteLine(text);
                output.Flush();
            }
        }

        void Crashed(Exception e)
        {
            lock (errors)
                errors.Add(e.ToString());
            Print("!! " + e);
        }

        internal void Post(Action action) => Main.Enqueue(action);

        internal Java.Lang.Object GetSystemService(string name) => name switch
        {
            Context.ClipboardService => new ClipboardManager(),
            Context.NotificationService => new NotificationManager(),
            Context.AlarmService => new AlarmManager(),
            "connectivity" => new Android.Net.ConnectivityManager(),
            "keyguard" => new KeyguardManager(),
            _ => null,
        };

        /// <summary>An activity intent starts the activity once the current work is done; any other intent is printed and recorded.</summary>
        internal void StartActivity(Intent intent)
        {
            if (intent.Component != null && typeof(Activity).IsAssignableFrom(intent.Component))
                Main.Enqueue(() => StartActivityNow(intent));
            else
                Record("intent: " + intent);
        }

        internal void StartActivityNow(Intent intent)
        {
            var previous = activities.LastOrDefault();
            previous?.Pause();
            var activity = (Activity)Activator.CreateInstance(intent.Component);
            activity.Intent = intent;
            activities.Add(activity);
            activity.Create(null);
            activity.Start();
            activity.Resume();
            if (previous != null)
            {
                previous.Stop();
                if (previous.GetType().GetCustomAttribute<ActivityAttribute>()?.NoHistory == true)
                    Finish(previous);
            }
        }

        internal void Finish(Activity activity)
        {
            if (!activities.Remove(activity))
                return;
            activity.Destroy();
            if (activities.Count == 0)
                Close("its last activity finished");
        }

        internal void Close(string reason)
        {
            if (Closed)
                return;
            Closed = true;
            if (reason != null)
                Print($"app closed: {reason}");
            foreach (var activity in Enumerable.Reverse(activities).ToList())
                try
                {
                    activity.Pause();
                    activity.Stop();
                    activity.Destroy();
                }
                catch (Exception e) { Crashed(e); }
            activities.Clear();
            Unsubscribe();
            lock (timers)
            {
                foreach (var timer in timers)
                    timer.Dispose();
                timers.Clear();
            }
            if (ExitOnClose)
                Environment.Exit(0);
        }

        internal void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Timer timer = null;
            timer = new Timer(_ => Main.Enqueue(() =>
            {
                bool again = false;
                try { again = callback(); }
                finally
                {
                    if (again && !Closed)
                        timer.Change(interval, Timeout.InfiniteTimeSpan);
                    else
                        lock (timers)
                            if (timers.Remove(timer))
                                timer.Dispose();
                }
            }));
            lock (timers)
                timers.Add(timer);
            timer.Change(interval, Timeout.InfiniteTimeSpan);
        }

        internal bool HasPermission(string permission)
        {
            lock (granted)
                return granted.Contains(permission);
        }

        /// <summary>The user answers at once (GrantPermissions); the activity hears it through OnRequestPermissionsResult.</summary>
        internal void RequestPermissions(Activity activity, string[] permissions, int requestCode)
        {
            bool grant = GrantPermissions;
            if (grant)
                lock (granted)
                    granted.UnionWith(permissions);
            Record($"permission {(grant ? "granted" : "denied")}: {string.Join(", ", permissions)}");
            var results = permissions.Select(_ => grant ? Permission.Granted : Permission.Denied).ToArray();
            Main.Enqueue(() => activity.OnRequestPermissionsResult(requestCode, permissions, results));
        }

        internal ContentProviderResult[] ApplyContacts(IList<ContentProviderOperation> operations)
        {
            var contact = new Dictionary<string, string>();
            foreach (var op in operations)
            {
                op.Values.TryGetValue("mimetype", out var mime);
                op.Values.TryGetValue("data1", out var data1);
                op.Values.TryGetValue("data2", out var data2);
                op.Values.TryGetValue("data3", out var data3);
                if (mime == "vnd.android.cursor.item/name")
                {
                    contact["GivenName"] = data2;
                    contact["FamilyName"] = data3;
                }
                else if (mime == "vnd.android.cursor.item/phone_v2")
                    contact["Phone"] = data1;
                else if (mime == "vnd.android.cursor.item/email_v2")
                    contact["Email"] = data1;
            }
            lock (contacts)
                contacts.Add(contact);
            Record("contact: " + string.Join(", ", new[] { $"{contact.GetValueOrDefault("GivenName")} {contact.GetValueOrDefault("FamilyName")}".Trim(), contact.GetValueOrDefault("Phone"), contact.GetValueOrDefault("Email") }.Where(s => !string.IsNullOrEmpty(s))));
            return operations.Select((op, i) => new ContentProviderResult(op.Uri + "/" + (i + 1))).ToArray();
        }
    }
}
