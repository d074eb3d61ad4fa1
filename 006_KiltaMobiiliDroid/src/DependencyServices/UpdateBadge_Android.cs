using KiltaMobiili.AppComponents;
using Xamarin.Forms;
using ME.Leolin.Shortcutbadger;

[assembly: Dependency(typeof(KiltaMobiili.Droid.DependencyServices.UpdateBadge_Android))]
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
