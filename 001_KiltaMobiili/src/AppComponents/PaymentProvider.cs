/*
 * Payment options; none is 0 and so the default value, and ToString returns each name with its
 * casing as written.
 */
namespace KiltaMobiili.AppComponents
{
    public enum PaymentProvider
    {
        none,
        paytrail,
        checkout,
        nordeaConnect,
        Bambora
    }
}
