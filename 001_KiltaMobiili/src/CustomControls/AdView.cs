/*
 * Declares a view whose only member is a plain Size property naming a banner format. Size is not a
 * bindable property, so it cannot be a binding target.
 */
using Xamarin.Forms;

namespace KiltaMobiili.CustomControls
{
    public class AdView : View
    {
        public enum Sizes
        {
            /// Standardbanner        
            Standardbanner = 0,
            /// LargeBanner
            LargeBanner,
            /// MediumRectangle
            MediumRectangle,
            /// FullBanner
            FullBanner,
            /// Leaderboard
            Leaderboard,
            /// SmartBannerPortrait
            SmartBannerPortrait,
        }


        public Sizes Size { get; set; }
    }
}
