/*
 * Declares a platform check that returns whether a lock code is set.
 */
namespace KiltaMobiili.AppComponents
{
    public interface ILockCodeStatus
    {
        bool IsLockCodeSet();
    }
}
