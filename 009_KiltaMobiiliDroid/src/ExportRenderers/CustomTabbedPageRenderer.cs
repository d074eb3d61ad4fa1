using Android.Content;
using Google.Android.Material.Tabs;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xamarin.Forms.Platform.Android.AppCompat;
using static Google.Android.Material.Tabs.TabLayout;
using KiltaMobiili.CustomControls;

[assembly: ExportRenderer(typeof(CustomTabbedPage), typeof(KiltaMobiili.Droid.ExportRenderers.CustomTabbedPageRenderer))]
namespace KiltaMobiili.Droid.ExportRenderers
{
    /// <summary>
    /// Hides the native tab strip so only the pages themselves show.
    /// </summary>
    public class CustomTabbedPageRenderer : Xamarin.Forms.Platform.Android.AppCompat.TabbedPageRenderer, IOnTabSelectedListener
    {
        private TabLayout TabsLayout { get; set; }
        private AndroidX.ViewPager.Widget.ViewPager PagerLayout { get; set; }

        public CustomTabbedPageRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<TabbedPage> e)
        {
            base.OnElementChanged(e);
            // e.NewElement is dereferenced without a null check, so this runs only when an element
            // is attached.
            TabbedPage tabbedPage = e.NewElement;

            //Monitor when the page loads so we have access to the tablayout
            if (tabbedPage.Children.Count == 1)
            {
                for (int i = 0; i < ChildCount; i++)
                {
                    var child = GetChildAt(i);
                    if (child is TabLayout)
                        TabsLayout = child as TabLayout;
                    else if (child is AndroidX.ViewPager.Widget.ViewPager)
                        PagerLayout = child as AndroidX.ViewPager.Widget.ViewPager;
                }
            }
        }
        /// <summary>
        /// Layout updates should occur here as this is called after the tablayout is rendered, which is when we can manupulate the layout on the native device.
        /// </summary>
        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
            // The visibility is set before base layout so the hidden strip takes no space in this
            // pass.
            if (TabsLayout != null)
            {
                //stops tablayout from showing
                TabsLayout.Visibility = Android.Views.ViewStates.Gone;

            }
            base.OnLayout(changed, l, t, r, b);
        }

        /// <summary>
        /// These empty handlers exist only to satisfy IOnTabSelectedListener.
        /// </summary>
        public void OnTabReselected(TabLayout.Tab tab)
        {
        }

        public void OnTabSelected(TabLayout.Tab tab)
        {
        }

        public void OnTabUnselected(TabLayout.Tab tab)
        {
        }
    }
}
