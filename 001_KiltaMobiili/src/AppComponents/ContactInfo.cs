/*
 * Holds one contact's first and last name, phone number and email as settable strings.
 */
namespace KiltaMobiili.AppComponents
{
    public class ContactInfo
    {
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string PhoneNumber { get; set; }
        public string Email { get; set; }
    }
}
