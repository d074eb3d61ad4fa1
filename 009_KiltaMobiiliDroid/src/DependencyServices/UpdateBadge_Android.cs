/*
 * Sets the app icon's badge count, or removes it, through the ShortcutBadger library using the
 * Forms context.
 */
using KiltaMobiili.AppComponents;
using KiltaMobiili.Droid.DependencyServices;
using ME.Leolin.Shortcutbadger;
using Xamarin.Forms;

[assembly: Dependency(typeof(UpdateBadge_Android))]
namespace KiltaMobiili.Droid.DependencyServices
{
    public class UpdateBadge_Android : IUpdateBadge
    {
        public void UpdateBadgeNumber(int number)
        {
            ShortcutBadger.ApplyCount(Forms.Context, number);
        }

        public void ClearBadgeNumber()
        {
            ShortcutBadger.RemoveCount(Forms.Context);
        }
    }
}
