/*
 * Two numbered subject choices starting at one, so zero matches neither.
 */
namespace KiltaMobiili.AppComponents
{
    public enum YhteydenottoAsia
    {
        Jasenasia = 1,
        Tyosuojelu = 2
    }
}
