using KiltaMobiili.AppComponents;
using Xamarin.Forms;
using ME.Leolin.Shortcutbadger;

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
