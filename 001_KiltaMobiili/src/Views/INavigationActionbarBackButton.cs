/*
 * Contract exposing a readable and writable text for a back button.
 */
namespace KiltaMobiili.Views
{
    public interface INavigationActionbarBackButton
    {
        string BackButtonText { get; set; }
    }
}
