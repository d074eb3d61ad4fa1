/*
 * Fetches the language-specific CustomContent from the shared LanguageManager on first access and
 * caches it statically. The cache is never cleared, so the first resolved variant stays in use.
 */
using KiltaMobiili.Language;

namespace Garvivel.Language
{
    public class LanguageManagerGarvivel
    {
        private static CustomContent _content;

        /// <summary>
        /// Sisältää ns. tunnus-kohtaisesti muuttuvat kielimääritykset
        /// </summary>
        public static CustomContent CustomContent { get => _content ?? (_content = LanguageManager.GetLanguageResource<CustomContent>(typeof(CustomContent))); }
    }
}
