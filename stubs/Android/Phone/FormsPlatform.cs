// Stands in for the platform part of Xamarin.Forms on Android: the main thread (one thread with a
// queue, with a SynchronizationContext so that awaits come back to it), Device.PlatformServices
// (runtime platform "Android", timers, named sizes, native sizes for layout), Device.Info (a phone's
// screen), the system resources, a ticker with animations switched off (as with the animator duration
// scale off), and the registration of the head's [assembly: Dependency] and ExportRenderer attributes.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace AndroidPhone
{
    /// <summary>The phone's main (UI) thread: runs queued work in order and calls back when the queue runs dry.</summary>
    sealed class MainThread : SynchronizationContext
    {
        readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
        readonly Thread thread;
        readonly Action<Exception> onError;
        readonly Action onIdle;

        public MainThread(Action<Exception> onError, Action onIdle)
        {
            this.onError = onError;
            this.onIdle = onIdle;
            thread = new Thread(Loop) { IsBackground = true, Name = "main" };
            thread.Start();
        }

        public bool IsCurrent => Thread.CurrentThread == thread;

        public override void Post(SendOrPostCallback d, object state) => Enqueue(() => d(state));

        public override void Send(SendOrPostCallback d, object state) => Invoke(() => { d(state); return 0; });

        public override SynchronizationContext CreateCopy() => this;

        public void Enqueue(Action action)
        {
            try { queue.Add(action); } catch (InvalidOperationException) { }
        }

        public T Invoke<T>(Func<T> func)
        {
            if (IsCurrent)
                return func();
            if (queue.IsAddingCompleted)
                throw new InvalidOperationException("the phone has been switched off");
            T result = default;
            ExceptionDispatchInfo error = null;
            using var done = new ManualResetEventSlim();
            Enqueue(() =>
            {
                try { result = func(); }
                catch (Exception e) { error = ExceptionDispatchInfo.Capture(e is TargetInvocationException t && t.InnerException != null ? t.InnerException : e); }
                finally { done.Set(); }
            });
            if (!done.Wait(TimeSpan.FromSeconds(60)))
                throw new TimeoutException("the phone's main thread did not answer within 60 s");
            error?.Throw();
            return result;
        }

        /// <summary>Stops taking work; what was queued before still runs, and ends before the next app starts (a new process on the phone).</summary>
        public void Quit()
        {
            queue.CompleteAdding();
            if (!IsCurrent)
                thread.Join(TimeSpan.FromSeconds(10));
        }

        void Loop()
        {
            SetSynchronizationContext(this);
            foreach (var action in queue.GetConsumingEnumerable())
            {
                try { action(); }
                catch (Exception e) { onError(e); }
                if (queue.Count == 0)
                {
                    try { onIdle(); }
                    catch (Exception e) { onError(e); }
                }
            }
        }
    }

    static class FormsPlatform
    {
        static readonly FieldInfo isFocusedKey = typeof(VisualElement).GetField("IsFocusedPropertyKey", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);

        /// <summary>What Forms.Init does: installs the platform and registers the head's attributes.</summary>
        public static void Install(Assembly head)
        {
            var phone = Phone.Current;
            Device.PlatformServices = new PlatformServices(phone, Closure(head));
            Device.Info = new PhoneInfo();
            Device.SetIdiom(TargetIdiom.Phone);
            Device.SetFlowDirection(FlowDirection.LeftToRight);
            Ticker.SetDefault(null);
            Registrar.RegisterAll(new[] { typeof(ExportRendererAttribute) });
            DependencyService.Register<ISystemResourcesProvider, SystemResources>();
        }

        /// <summary>A second app start in one process (tests) must not see the first app's registrations and messaging subscriptions.</summary>
        internal static void ForgetEarlierApp()
        {
            const BindingFlags S = BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public;
            var ds = typeof(DependencyService);
            ds.GetField("s_initialized", S)?.SetValue(null, false);
            (ds.GetField("DependencyTypes", S)?.GetValue(null) as IList)?.Clear();
            (ds.GetField("DependencyImplementations", S)?.GetValue(null) as IDictionary)?.Clear();
            typeof(Registrar).GetProperty("Registered", S)?.SetValue(null, new Registrar<IRegisterable>());
            typeof(MessagingCenter).GetMethod("ClearSubscribers", S)?.Invoke(null, null);
        }

        /// <summary>The head and the assemblies it references (not the framework's), dependencies first.</summary>
        static Assembly[] Closure(Assembly head)
        {
            var result = new List<Assembly> { typeof(FormsPlatform).Assembly };
            var seen = new HashSet<string> { typeof(FormsPlatform).Assembly.GetName().Name };
            void Add(Assembly a)
            {
                if (!seen.Add(a.GetName().Name))
                    return;
                foreach (var name in a.GetReferencedAssemblies())
                {
                    if (name.Name.StartsWith("System") || name.Name.StartsWith("Microsoft") || name.Name == "netstandard" || name.Name == "mscorlib")
                        continue;
                    try { Add(Assembly.Load(name)); } catch (Exception) { }
                }
                result.Add(a);
            }
            Add(head);
            return result.ToArray();
        }

        public static void SetFocused(VisualElement element, bool focused)
        {
            if (isFocusedKey?.GetValue(null) is BindablePropertyKey key)
                element.SetValue(key, focused);
        }
    }

    sealed class PhoneInfo : DeviceInfo
    {
        /// <summary>
        /// A fixed 1080 × 2340 screen at scale 3 (360 × 780 dp), where Xamarin.Forms on Android
        /// reads the device's display.
        /// </summary>
        public override Size PixelScreenSize => new Size(1080, 2340);
        public override Size ScaledScreenSize => new Size(360, 780);
        public override double ScalingFactor => 3;
    }

    sealed class SystemResources : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources() => new ResourceDictionary
        {
            [Device.Styles.TitleStyleKey] = new Style(typeof(Label)),
            [Device.Styles.SubtitleStyleKey] = new Style(typeof(Label)),
            [Device.Styles.BodyStyleKey] = new Style(typeof(Label)),
            [Device.Styles.CaptionStyleKey] = new Style(typeof(Label)),
            [Device.Styles.ListItemTextStyleKey] = new Style(typeof(Label)),
            [Device.Styles.ListItemDetailTextStyleKey] = new Style(typeof(Label)),
        };
    }

    /// <summary>Animations are off on this phone, so Forms finishes them at once.</summary>
    sealed class PhoneTicker : Ticker
    {
        readonly MainThread main;
        Timer timer;

        public PhoneTicker(MainThread main) { this.main = main; }

        public override bool SystemEnabled => false;

        protected override void EnableTimer() => timer = new Timer(_ => main.Enqueue(() => SendSignals(-1)), null, 16, 16);

        protected override void DisableTimer()
        {
            timer?.Dispose();
            timer = null;
        }
    }

    sealed class PlatformServices : IPlatformServices
    {
        static readonly HttpClient http = new HttpClient();
        readonly Phone phone;
        readonly Assembly[] assemblies;

        public PlatformServices(Phone phone, Assembly[] assemblies)
        {
            this.phone = phone;
            this.assemblies = assemblies;
        }

        public bool IsInvokeRequired => !phone.Main.IsCurrent;

        public string RuntimePlatform => Device.Android;

        /// <summary>
        /// Always Light here; on Android this follows the system's night mode setting.
        /// </summary>
        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        public void BeginInvokeOnMainThread(Action action) => phone.Main.Enqueue(action);

        public Ticker CreateTicker() => new PhoneTicker(phone.Main);

        public Assembly[] GetAssemblies() => assemblies;

        public string GetHash(string input) => GetMD5Hash(input);

        public string GetMD5Hash(string input) => Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(input))).ToLowerInvariant();

        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => size switch
        {
            NamedSize.Micro => 10, NamedSize.Small => 14, NamedSize.Medium => 17, NamedSize.Large => 22,
            NamedSize.Body => 16, NamedSize.Header => 96, NamedSize.Title => 24, NamedSize.Subtitle => 16,
            NamedSize.Caption => 12, _ => 14,
        };

        public Color GetNamedColor(string name) => Color.Default;

        public async Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken)
        {
            var response = await http.GetAsync(uri, cancellationToken).ConfigureAwait(false);
            return response.IsSuccessStatusCode ? await response.Content.ReadAsStreamAsync().ConfigureAwait(false) : null;
        }

        /// <summary>
        /// Throws here, while Xamarin.Forms on Android hands back the app's isolated storage.
        /// </summary>
        public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException("no isolated storage on this phone");

        /// <summary>
        /// Only recorded; on Android this starts an ActionView activity for the uri.
        /// </summary>
        public void OpenUriAction(Uri uri) => Phone.Record($"intent: {Android.Content.Intent.ActionView} {uri}");

        public void StartTimer(TimeSpan interval, Func<bool> callback) => phone.StartTimer(interval, callback);

        public void QuitApplication() => phone.Close("the app quit");

        /// <summary>A rough measure: 8 dp per character, 20 dp a line, 40 dp for views without text.</summary>
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint)
        {
            // Android measures the native view instead; here a 100-character Button under a 360 dp
            // width gets 800 dp of text, ceil(800 / 360) = 3 lines, so 360 × (3 × 20 + 20) = 360 ×
            // 80 dp.
            var text = view switch
            {
                Label l => l.Text ?? l.FormattedText?.ToString(),
                Button b => b.Text,
                InputView i => i.Text ?? (i as Entry)?.Placeholder ?? "",
                _ => null,
            };
            double width = double.IsInfinity(widthConstraint) || widthConstraint <= 0 ? 360 : widthConstraint;
            if (text == null)
                return new SizeRequest(new Size(Math.Min(width, 40), 40));
            double textWidth = Math.Max(text.Length, 1) * 8;
            double lines = Math.Max(1, Math.Ceiling(textWidth / width)) + text.Count(c => c == '\n');
            return new SizeRequest(new Size(Math.Min(textWidth, width), lines * 20 + (view is Label ? 0 : 20)));
        }
    }
}
