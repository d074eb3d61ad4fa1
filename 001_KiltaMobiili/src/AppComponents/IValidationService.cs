/*
 * Contract for a single check whose pass or fail comes back as a bool.
 */
namespace KiltaMobiili.AppComponents
{
    public interface IValidationService
    {
        bool Validate();
    }
}
