// Stands in for the Android phone the heads run on: it runs the activities, shows the app's pages on
// the terminal (a page is printed when the app navigates to it), takes touch as text commands, shows
// alerts and action sheets, grants permission requests, keeps the clipboard and the contacts written to
// it, and prints and records toasts, snackbars, notifications, badges and started intents. It plays
// Android's part for push messages (Firebase hands them and new tokens to the head's messaging service,
// or shows a notification message itself while the app is in the background), for notifications (a tap
// starts the launcher activity with the notification's extras), and for broadcasts, services and alarms
// (boot sends BOOT_COMPLETED to the head's receivers, and ends a closed app's process; started services run; alarms fire when told).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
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
        readonly List<(int Id, Notification Notification)> notifications = new List<(int, Notification)>();
        readonly List<(PendingIntent Operation, long Interval)> alarms = new List<(PendingIntent, long)>();
        readonly List<Task> work = new List<Task>();
        int systemNotificationId = -1;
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

        /// <summary>The Firebase token of the app on this phone (Phone.NewToken sets it).</summary>
        public string FirebaseToken { get; private set; }

        /// <summary>The notifications shown and not yet tapped away, oldest first, as "title: text".</summary>
        public IReadOnlyList<string> Notifications { get { lock (notifications) return notifications.Select(n => $"{n.Notification.Title}: {n.Notification.Text}").ToArray(); } }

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

        /// <summary>
        /// What the renderer of a shown element (by x:Name, text or placeholder) made of its native view, e.g.
        /// "FormsEditText: text color #FF000000, border 1 #FF808080 (Rectangle), keys 1234567890,.". Null when
        /// the element has no renderer.
        /// </summary>
        public string NativeView(string name) => Main.Invoke(() =>
        {
            var screen = Build();
            var element = Target.Find(screen.Views, name)?.Element as VisualElement
                ?? throw new InvalidOperationException($"nothing called \"{name}\" on:\n{screen.Text}");
            var view = NativeViewOf(element);
            if (view == null)
                return null;
            var parts = new List<string>();
            if (view is Android.Widget.TextView text)
            {
                if (text.TextColor != null) parts.Add("text color " + text.TextColor);
                if (text.Typeface != null) parts.Add("typeface");
                if (text.JustificationMode == Android.Text.JustificationMode.InterWord) parts.Add("justified");
                if (text.InputType != 0) parts.Add("input " + text.InputType);
                if (text.KeyListener is Android.Text.Method.DigitsKeyListener keys) parts.Add("keys " + keys.Accepted);
            }
            if (view.BackgroundColor != null) parts.Add("background " + view.BackgroundColor);
            if (view.Background is Android.Graphics.Drawables.GradientDrawable border) parts.Add($"border {border.StrokeWidth} {border.StrokeColor} ({border.Shape})");
            if (view.Visibility != Android.Views.ViewStates.Visible) parts.Add(view.Visibility.ToString());
            return view.GetType().Name + (parts.Count > 0 ? ": " + string.Join(", ", parts) : "");
        });

        /// <summary>Runs code on the phone's main thread (to read or change app state safely).</summary>
        public T Invoke<T>(Func<T> func) => Main.Invoke(func);

        public void Invoke(Action action) => Main.Invoke(() => { action(); return 0; });

        // ---- push, notifications, boot and alarms ---------------------------------------------------------

        /// <summary>
        /// Firebase delivers a message: to the head's messaging service (OnMessageReceived, on a worker thread)
        /// while the app is on the screen or when the message has no notification part; otherwise Android shows
        /// the notification itself, and tapping it starts the launcher activity with the data and
        /// "google.message_id" as extras. Returns once the service has handled it.
        /// </summary>
        /// <param name="data">The message's data (e.g. Badge=3).</param>
        /// <param name="title">The notification's title (null with body null: a data message).</param>
        /// <param name="body">The notification's text.</param>
        public void DeliverPush(IDictionary<string, string> data, string title = null, string body = null)
        {
            var messageId = $"0:{DateTime.UtcNow.Ticks}%{PackageName}";
            var message = new Firebase.Messaging.RemoteMessage { Data = new Dictionary<string, string>(data ?? new Dictionary<string, string>()) };
            if (title != null || body != null)
                message.notification = new Firebase.Messaging.RemoteMessage.Notification { Title = title, Body = body };
            Record($"push: {title}: {body}" + (message.Data.Count > 0 ? " (" + string.Join(", ", message.Data.Select(kv => kv.Key + "=" + kv.Value)) + ")" : ""));
            if (message.notification != null && !Main.Invoke(() => InForeground))
            {
                var intent = new Intent(Intent.ActionMain) { Component = Launcher.MainLauncher(Head) };
                foreach (var kv in message.Data)
                    intent.Put(kv.Key, kv.Value);
                intent.Put("google.message_id", messageId);
                Notify(systemNotificationId--, new Notification { Title = title, Text = body, AutoCancel = true, ContentIntent = PendingIntent.GetActivity(AppContext, 0, intent, PendingIntentFlags.OneShot) });
                return;
            }
            var service = (Firebase.Messaging.FirebaseMessagingService)CreateService("com.google.firebase.MESSAGING_EVENT", typeof(Firebase.Messaging.FirebaseMessagingService));
            Work(() => service.OnMessageReceived(message));
            AwaitWork();
        }

        /// <summary>Firebase gives the app a new token: the messaging service hears OnNewToken, an instance id service (the older API) OnTokenRefresh.</summary>
        public void NewToken(string token)
        {
            FirebaseToken = token;
            Record("token: " + token);
            var service = (Firebase.Messaging.FirebaseMessagingService)CreateService("com.google.firebase.MESSAGING_EVENT", typeof(Firebase.Messaging.FirebaseMessagingService));
            Work(() => service.OnNewToken(token));
            if (Main.Invoke(() => ServiceTypes("com.google.firebase.INSTANCE_ID_EVENT", typeof(Firebase.Iid.FirebaseInstanceIdService)).Any()))
            {
                var old = (Firebase.Iid.FirebaseInstanceIdService)CreateService("com.google.firebase.INSTANCE_ID_EVENT", typeof(Firebase.Iid.FirebaseInstanceIdService));
                Work(() => old.OnTokenRefresh());
            }
            AwaitWork();
        }

        /// <summary>
        /// Taps the newest notification: its activity intent starts; one that names no activity of the head
        /// (e.g. the bare android.app.Activity) starts nothing, as on Android.
        /// </summary>
        public void TapNotification() => Main.Invoke(() =>
        {
            Notification n;
            lock (notifications)
            {
                if (notifications.Count == 0)
                    throw new InvalidOperationException("no notification to tap");
                n = notifications[notifications.Count - 1].Notification;
                if (n.AutoCancel)
                    notifications.RemoveAt(notifications.Count - 1);
            }
            Record($"notification tapped: {n.Title}");
            var intent = n.ContentIntent?.Intent ?? new Intent();
            if (intent.Component == null || intent.Component.Assembly != Head || intent.Component.IsAbstract)
                Record($"no activity of {PackageName} for the tapped notification");
            else
                StartActivityNow(intent);
            return 0;
        });

        /// <summary>The home key: the app's activity stops and the app goes to the background.</summary>
        public void Home() => Main.Invoke(() =>
        {
            var top = activities.LastOrDefault();
            if (top != null && top.Started)
            {
                top.Pause();
                top.Stop();
            }
            Print("home: the app is in the background");
            return 0;
        });

        /// <summary>
        /// The phone restarts: alarms are gone, a closed app's process is gone too (Forms has no context until an
        /// activity starts again), and the head's receivers get BOOT_COMPLETED. Returns once the services they
        /// started are done.
        /// </summary>
        public void Boot()
        {
            lock (alarms)
                alarms.Clear();
            Main.Invoke(() => { if (Closed) Forms.Context = null; return 0; });
            Record("boot: " + Intent.ActionBootCompleted);
            Main.Invoke(() => Broadcast(new Intent(Intent.ActionBootCompleted)));
            AwaitWork();
        }

        /// <summary>Fires each alarm the app set (its pending intent is sent); returns how many, once the services they started are done.</summary>
        public int FireAlarms()
        {
            (PendingIntent Operation, long Interval)[] due;
            lock (alarms)
                due = alarms.ToArray();
            foreach (var alarm in due)
            {
                Record("alarm: " + alarm.Operation.Intent);
                Main.Invoke(() =>
                {
                    if (alarm.Operation.Broadcast)
                        Broadcast(alarm.Operation.Intent);
                    else
                        StartActivity(alarm.Operation.Intent);
                    return 0;
                });
            }
            AwaitWork();
            return due.Length;
        }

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
                case "push":
                    var fields = Regex.Matches(rest, @"([^\s=]+)=(""([^""]*)""|\S*)").ToDictionary(m => m.Groups[1].Value, m => m.Groups[3].Success ? m.Groups[3].Value : m.Groups[2].Value);
                    fields.Remove("title", out var title);
                    fields.Remove("body", out var body);
                    DeliverPush(fields, title, body);
                    break;
                case "token": NewToken(rest); break;
                case "notification": TapNotification(); break;
                case "home": Home(); break;
                case "boot": Boot(); break;
                case "alarms": Print($"{FireAlarms()} alarm(s) fired"); break;
                case "native": Print(NativeView(rest) ?? "(no renderer)"); break;
                case "quit": Quit(); break;
                default: throw new InvalidOperationException(Help);
            }
        }

        internal const string Help = "commands: screen | tap <text or name> | type <name> <text> | pick <name> <value> | answer <button> | back | wait <text> | quit\n" +
            "  android: home | push [title=\"..\"] [body=\"..\"] [key=value].. | token <token> | notification (tap the newest) | boot | alarms (fire them) | native <name> (its renderer's view)";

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

        /// <summary>
        /// Starts the activity on top; a SingleTask activity already running hears OnNewIntent, comes to the front
        /// and the activities above it finish. After the app closed, its process lives on and starts again.
        /// </summary>
        internal void StartActivityNow(Intent intent)
        {
            if (Closed && activities.Count == 0)
                Closed = false;
            var previous = activities.LastOrDefault();
            bool previousShown = previous?.Started == true;
            if (previousShown)
                previous.Pause();
            var activity = intent.Component.GetCustomAttribute<ActivityAttribute>()?.LaunchMode == LaunchMode.SingleTask
                ? activities.FirstOrDefault(a => a.GetType() == intent.Component) : null;
            if (activity != null)
                activity.NewIntent(intent);
            else
            {
                activity = (Activity)Activator.CreateInstance(intent.Component);
                activity.Intent = intent;
                activities.Add(activity);
                activity.Create(null);
            }
            if (!activity.Started)
                activity.Start();
            activity.Resume();
            if (previous != null && previous != activity)
            {
                if (previousShown)
                    previous.Stop();
                if (previous.GetType().GetCustomAttribute<ActivityAttribute>()?.NoHistory == true)
                    Finish(previous);
            }
            foreach (var above in activities.SkipWhile(a => a != activity).Skip(1).ToList())
                Finish(above);
        }

        bool InForeground => !Closed && activities.LastOrDefault()?.Started == true;

        internal void Notify(int id, Notification notification)
        {
            lock (notifications)
            {
                notifications.RemoveAll(n => n.Id == id);
                notifications.Add((id, notification));
            }
            Record($"notification: {notification.Title}: {notification.Text}");
        }

        internal void SetAlarm(PendingIntent operation, long intervalMillis)
        {
            lock (alarms)
            {
                alarms.RemoveAll(a => a.Operation.Intent.Action == operation.Intent.Action && a.Operation.Intent.Component == operation.Intent.Component);
                alarms.Add((operation, intervalMillis));
            }
            Record($"alarm set: {operation.Intent} every {TimeSpan.FromMilliseconds(intervalMillis):g}");
        }

        internal PendingIntent AlarmFor(Intent intent)
        {
            lock (alarms)
                return alarms.Select(a => a.Operation).FirstOrDefault(o => o.Intent.Action == intent.Action && o.Intent.Component == intent.Component);
        }

        /// <summary>Sends the broadcast to each receiver of the head whose intent filter names its action (on the main thread, as Android does).</summary>
        int Broadcast(Intent intent)
        {
            var receivers = Head.GetTypes().Where(t => typeof(BroadcastReceiver).IsAssignableFrom(t) && !t.IsAbstract
                && t.GetCustomAttribute<BroadcastReceiverAttribute>() != null
                && t.GetCustomAttributes<IntentFilterAttribute>().Any(f => f.Actions.Contains(intent.Action))).ToList();
            if (receivers.Count == 0)
                Print($"broadcast {intent.Action}: no receiver");
            foreach (var type in receivers)
            {
                try { ((BroadcastReceiver)Activator.CreateInstance(type)).OnReceive(AppContext, intent); }
                catch (Exception e) { Crashed(e is TargetInvocationException t && t.InnerException != null ? t.InnerException : e); }
            }
            return receivers.Count;
        }

        /// <summary>Creates the service the intent names; an IntentService handles the intent on a worker thread.</summary>
        internal ComponentName StartService(Intent intent)
        {
            Record($"service started: {intent.Component?.Name}");
            var type = intent.Component;
            if (type == null || type.IsAbstract || !typeof(Service).IsAssignableFrom(type))
                return null;
            var service = (Service)Activator.CreateInstance(type);
            if (service is IntentService handler)
                Work(() => handler.Handle(intent));
            return new ComponentName(PackageName, type.FullName);
        }

        IEnumerable<Type> ServiceTypes(string action, Type baseType) =>
            Head.GetTypes().Where(t => baseType.IsAssignableFrom(t) && !t.IsAbstract && t.GetCustomAttribute<ServiceAttribute>() != null
                && t.GetCustomAttributes<IntentFilterAttribute>().Any(f => f.Actions.Contains(action)));

        /// <summary>Android creates the head's service ([Service] with an intent filter for the action) on the main thread.</summary>
        Service CreateService(string action, Type baseType) => Main.Invoke(() =>
        {
            var type = ServiceTypes(action, baseType).FirstOrDefault()
                ?? throw new InvalidOperationException($"{Head.GetName().Name} has no {baseType.Name} with an intent filter for {action}");
            return (Service)Activator.CreateInstance(type);
        });

        /// <summary>A service's work on a worker thread; what it lets escape crashes the app, as on a phone.</summary>
        void Work(Action action)
        {
            var task = Task.Run(() =>
            {
                try { action(); }
                catch (Exception e) { Crashed(e); }
            });
            lock (work)
                work.Add(task);
        }

        /// <summary>Waits until the services' work (and the work it started) is done, then until the main thread has caught up.</summary>
        void AwaitWork()
        {
            while (true)
            {
                Task[] running;
                lock (work)
                {
                    running = work.ToArray();
                    work.Clear();
                }
                if (running.Length == 0)
                    break;
                if (!Task.WaitAll(running, TimeSpan.FromSeconds(60)))
                    throw new TimeoutException("a service of the app did not finish within 60 s");
            }
            Main.Invoke(() => 0);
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
