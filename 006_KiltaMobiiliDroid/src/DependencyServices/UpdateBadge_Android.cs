using KiltaMobiili.AppComponents;
using Xamarin.Forms;
using ME.Leolin.Shortcutbadger;

[assembly: Dependency(typeof(KiltaMobiili.Droid.DependencyServices.UpdateBadge_Android))]
namespace KiltaMobiili.Droid.DependencyServices
{
    // The application context: the message poller and the push service update the badge after a reboot
    // too, when Forms has no context.
    public class UpdateBadge_Android : IUpdateBadge
    {
        public void UpdateBadgeNumber(int number)
        {
            ShortcutBadger.ApplyCount(Android.App.Application.Context, number);
        }

        public void ClearBadgeNumber()
        {
            ShortcutBadger.RemoveCount(Android.App.Application.Context);
        }
    }
}
