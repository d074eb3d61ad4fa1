/*
 * Caches the CustomContent resource in a static field on first read, and ClearContent empties it
 * so the next read fetches it again.
 */
using KiltaMobiili.Language;

namespace Evdanor.Language
{
    public class LanguageManagerEvdanor
    {
        private static CustomContent _content;

        public static void ClearContent()
        {
            _content = null;
        }

        public static CustomContent CustomContent
        {
            get { return _content ?? (_content = LanguageManager.GetLanguageResource<CustomContent>(typeof(CustomContent))); }
        }
    }
}
