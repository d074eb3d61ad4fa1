/*
 * Sets up the app under the name Garvivel and, at startup, merges this app's custom language texts
 * into the shared dictionary.
 */
using KiltaMobiili;
using KiltaMobiili.Language;
using Garvivel.Language;

namespace Garvivel
{
    public class GarvivelApp : App
    {
        public GarvivelApp(string version) : base(version, "Garvivel", true)
        {
            LanguageManager.AddResourcesToDictionary<CustomContent>(LanguageManagerGarvivel.CustomContent);
        }

    }
}
