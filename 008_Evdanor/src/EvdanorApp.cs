/*
 * Boots the app by passing its version and name to the base App, clearing the Evdanor language
 * content, registering its custom strings, then opening the main page.
 */
using KiltaMobiili;
using KiltaMobiili.Language;
using Evdanor.Language;

namespace Evdanor
{
    public class EvdanorApp : App
    {
        public EvdanorApp(string version) : base(version, "Evdanor", false)
        {
            LanguageManagerEvdanor.ClearContent();
            LanguageManager.AddResourcesToDictionary<CustomContent>(LanguageManagerEvdanor.CustomContent);
            NavigateToMainPage();
        }
    }
}
