/*
 * Contract for setting a badge to a given number or clearing it.
 */
namespace KiltaMobiili.AppComponents
{
    public interface IUpdateBadge
    {
        void UpdateBadgeNumber(int number);
        void ClearBadgeNumber();
    }
}
