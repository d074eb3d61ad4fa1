/*
 * Declares two alert methods, a long and a short one, each taking a message string.
 */
namespace KiltaMobiili.AppComponents
{
    public interface IMessage
    {
        void LongAlert(string message);
        void ShortAlert(string message);
    }
}
