/*
 * Defines the app's section identifiers and the Android permission request codes.
 */
namespace KiltaMobiili.AppComponents
{
    /// <summary>
    /// Each section has a fixed, explicit number from 1 to 30, so any code that stores or compares
    /// these numbers depends on them staying unchanged.
    /// </summary>
    public enum AppSection
    {
        FrontPage = 1,
        MembershipInfo = 2,
        MembershipFee = 3,
        Benefits = 4,
        NewsAndEvents = 5,
        ContactInfo = 6,
        Other = 7,
        AssociationBenefits = 8,
        Messages = 9,
        News = 10,
        Feedback = 11,
        ShareApp = 12,
        Survey = 13,
        OrderSurvey = 14,
        Materials = 15,
        Insurance = 16,
        RecommendMembership = 17,
        AddMember = 18,
        MembershipNews = 19,
        Links = 20,
        InformationBank = 21,
        Events = 22,
        Recipe = 23,
        Digiguide = 24,
        PracticeEvents = 25,
        Huomio = 26,
        Discounts = 27,
        MembershipCards = 28,
        SuositteleJasenyytta = 29,
        LisaaUusiJasen = 30
    }

    /// <summary>
    /// The values are implicit: RequestContact is 0 and RequestCalendar is 1.
    /// </summary>
    public enum AndroidRequestPermissionsCode
    {
        RequestContact,
        RequestCalendar
    }


}
