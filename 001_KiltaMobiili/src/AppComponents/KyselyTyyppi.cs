/*
 * Survey kinds with one member; SurveyMonkey is 0, so it is also the default value.
 */
namespace KiltaMobiili.AppComponents
{
    public enum KyselyTyyppi
    {
        SurveyMonkey = 0
    }
}
