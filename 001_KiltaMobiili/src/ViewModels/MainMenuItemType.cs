/*
 * Menu item kinds; Huomio is 0, so an unset value selects it.
 */
namespace KiltaMobiili.ViewModels
{
    public enum MainMenuItemType
    {
        Huomio,
        VaaliHuomio,
        Muu
    }
}
