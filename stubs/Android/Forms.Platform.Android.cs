// Stands in for the Xamarin.Forms.Platform.Android assembly of Xamarin.Forms: Forms.Init (installs the
// phone stand-in as the Forms platform) and Forms.Context, FormsAppCompatActivity (LoadApplication hands
// the app to the phone, which shows its pages), ExportRendererAttribute, the Resource ids, ColorExtensions, and the renderer base
// classes the heads derive from. The phone creates the exported renderer of each element it shows and
// hands it the element through SetElement, so OnElementChanged and OnElementPropertyChanged run.
using System.ComponentModel;
using Android.Content;
using Android.OS;
using Android.Widget;
using AndroidPhone;
using AButton = Android.Widget.Button;
using AView = Android.Views.View;
using AWebView = Android.Webkit.WebView;

namespace Xamarin.Forms
{
    public static class Forms
    {
        public static Context Context { get; internal set; }

        public static bool IsInitialized { get; private set; }

        public static void Init(Context activity, Bundle bundle)
        {
            // Unlike Xamarin.Forms, this Init throws unless Phone.Current is set, and it installs
            // the phone's platform services rather than Android's.
            if (Phone.Current == null)
                throw new System.InvalidOperationException("start the head through AndroidPhone.Launcher");
            Context = activity;
            FormsPlatform.Install(activity.GetType().Assembly);
            IsInitialized = true;
        }
    }

    [System.AttributeUsage(System.AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ExportRendererAttribute : HandlerAttribute
    {
        public ExportRendererAttribute(System.Type handler, System.Type target) : base(handler, target) { }
    }
}

namespace Xamarin.Forms.Platform.Android
{
    public static class Resource
    {
        public static class Layout
        {
            public static int Toolbar = 0x7f0c0001;
            public static int Tabbar = 0x7f0c0002;
        }
    }

    public static class ColorExtensions
    {
        public static global::Android.Graphics.Color ToAndroid(this Color self) =>
            new global::Android.Graphics.Color((int)(255 * self.R), (int)(255 * self.G), (int)(255 * self.B), (int)(255 * self.A));
    }

    public class FormsAppCompatActivity : global::Android.App.Activity
    {
        Application application;
        bool started;

        public static int ToolbarResource { get; set; }
        public static int TabLayoutResource { get; set; }

        protected void LoadApplication(Application application)
        {
            this.application = application;
            Phone.Current.Show(application);
        }

        protected override void OnStart()
        {
            base.OnStart();
            if (started)
                application?.SendResume();
            else
                application?.SendStart();
            started = true;
        }

        protected override void OnStop()
        {
            base.OnStop();
            application?.SendSleep();
        }
    }

    public class ElementChangedEventArgs<TElement> : System.EventArgs where TElement : Element
    {
        public ElementChangedEventArgs(TElement oldElement, TElement newElement)
        {
            OldElement = oldElement;
            NewElement = newElement;
        }

        public TElement OldElement { get; }
        public TElement NewElement { get; }
    }

    /// <summary>What the phone needs of a renderer.</summary>
    interface IRenderer
    {
        void SetElement(VisualElement element);
        AView NativeView { get; }
    }

    public class VisualElementRenderer<TElement> : global::Android.Views.ViewGroup, IRenderer where TElement : VisualElement
    {
        public VisualElementRenderer(Context context) : base(context) { }

        public TElement Element { get; private set; }

        public void SetElement(TElement element)
        {
            var old = Element;
            if (old != null)
                old.PropertyChanged -= ElementPropertyChanged;
            Element = element;
            if (element != null)
                element.PropertyChanged += ElementPropertyChanged;
            OnElementChanged(new ElementChangedEventArgs<TElement>(old, element));
        }

        void ElementPropertyChanged(object sender, PropertyChangedEventArgs e) => OnElementPropertyChanged(sender, e);

        protected virtual void OnElementChanged(ElementChangedEventArgs<TElement> e) { }

        protected virtual void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e) { }

        void IRenderer.SetElement(VisualElement element) => SetElement((TElement)element);

        AView IRenderer.NativeView => NativeView;

        internal virtual AView NativeView => this;
    }

    public abstract class ViewRenderer<TView, TNativeView> : VisualElementRenderer<TView>
        where TView : View where TNativeView : AView
    {
        protected ViewRenderer(Context context) : base(context) { }

        public TNativeView Control { get; private set; }

        protected void SetNativeControl(TNativeView control)
        {
            Control = control;
            AddView(control);
        }

        internal override AView NativeView => (AView)Control ?? this;

        /// <summary>Creates the native control the way the built-in renderers do before their subclasses run.</summary>
        internal void Native(TNativeView control)
        {
            if (Control == null)
                SetNativeControl(control);
        }
    }

    public class LabelRenderer : ViewRenderer<Label, TextView>
    {
        public LabelRenderer(Context context) : base(context) { }

        protected override void OnElementChanged(ElementChangedEventArgs<Label> e) { Native(new TextView(Context)); base.OnElementChanged(e); }
    }

    public class ButtonRenderer : ViewRenderer<Button, AButton>
    {
        public ButtonRenderer(Context context) : base(context) { }

        protected override void OnElementChanged(ElementChangedEventArgs<Button> e) { Native(new AButton(Context)); base.OnElementChanged(e); }
    }

    public class FormsEditText : EditText
    {
        public FormsEditText(Context context) : base(context) { }
    }

    public class EntryRenderer : ViewRenderer<Entry, FormsEditText>
    {
        public EntryRenderer(Context context) : base(context) { }

        protected override void OnElementChanged(ElementChangedEventArgs<Entry> e) { Native(new FormsEditText(Context)); base.OnElementChanged(e); }
    }

    public class EditorRenderer : ViewRenderer<Editor, FormsEditText>
    {
        public EditorRenderer(Context context) : base(context) { }

        protected override void OnElementChanged(ElementChangedEventArgs<Editor> e) { Native(new FormsEditText(Context)); base.OnElementChanged(e); }
    }

    public class PickerRenderer : ViewRenderer<Picker, EditText>
    {
        public PickerRenderer(Context context) : base(context) { }

        protected override void OnElementChanged(ElementChangedEventArgs<Picker> e) { Native(new EditText(Context)); base.OnElementChanged(e); }
    }

    public class DatePickerRenderer : ViewRenderer<DatePicker, EditText>
    {
        public DatePickerRenderer(Context context) : base(context) { }

        protected override void OnElementChanged(ElementChangedEventArgs<DatePicker> e) { Native(new EditText(Context)); base.OnElementChanged(e); }
    }

    public class TimePickerRenderer : ViewRenderer<TimePicker, EditText>
    {
        public TimePickerRenderer(Context context) : base(context) { }

        protected override void OnElementChanged(ElementChangedEventArgs<TimePicker> e) { Native(new EditText(Context)); base.OnElementChanged(e); }
    }

    public class WebViewRenderer : ViewRenderer<WebView, AWebView>
    {
        public WebViewRenderer(Context context) : base(context) { }

        protected override void OnElementChanged(ElementChangedEventArgs<WebView> e) { Native(new AWebView(Context)); base.OnElementChanged(e); }
    }

    public class FormsWebViewClient : global::Android.Webkit.WebViewClient
    {
        /// <summary>
        /// The renderer is ignored, so this client raises no navigation events; in Xamarin.Forms it
        /// reports page starts and loads to the WebView through that renderer.
        /// </summary>
        public FormsWebViewClient(WebViewRenderer renderer) { }
    }
}

namespace Xamarin.Forms.Platform.Android.AppCompat
{
    public class TabbedPageRenderer : VisualElementRenderer<TabbedPage>
    {
        public TabbedPageRenderer(Context context) : base(context) { }

        /// <summary>Adds the pager and the tab strip that the Android tabbed page is made of.</summary>
        protected override void OnElementChanged(ElementChangedEventArgs<TabbedPage> e)
        {
            if (ChildCount == 0)
            {
                AddView(new global::AndroidX.ViewPager.Widget.ViewPager(Context));
                AddView(new global::Google.Android.Material.Tabs.TabLayout(Context));
            }
            base.OnElementChanged(e);
        }
    }
}
