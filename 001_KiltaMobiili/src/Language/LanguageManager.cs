using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace KiltaMobiili.Language
{
    /// <summary>
    /// Holds the selected language and its text sets, and the keyed texts ("Labels.X",
    /// "Messages.X", "CustomContent.X") that TranslateExtension looks up.
    /// </summary>
    public static class LanguageManager
    {
        private static readonly Dictionary<string, string> _resources = new Dictionary<string, string>();
        private static Kieli _selectedLanguage = Kieli.Undefined;
        private static Labels _labels;
        private static Messages _messages;

        /// <summary>
        /// Setting the language drops the cached Labels and Messages, so the next access loads the
        /// text sets of the new language. The keyed texts change only on LoadResources.
        /// </summary>
        public static Kieli SelectedLanguage
        {
            get { return _selectedLanguage; }
            set
            {
                _selectedLanguage = value;
                _labels = null;
                _messages = null;
            }
        }

        public static Labels Labels
        {
            get { return _labels ?? (_labels = GetLanguageResource<Labels>(typeof(Labels))); }
        }

        public static Messages Messages
        {
            get { return _messages ?? (_messages = GetLanguageResource<Messages>(typeof(Messages))); }
        }

        /// <summary>
        /// Replaces the keyed texts with the Labels and Messages of the selected language. Texts
        /// added before with AddResourcesToDictionary are dropped, so add them again after this.
        /// </summary>
        public static void LoadResources()
        {
            _resources.Clear();
            AddResourcesToDictionary<Labels>(Labels);
            AddResourcesToDictionary<Messages>(Messages);
        }

        /// <summary>
        /// Returns the text of a key such as "Labels.Kirjaudu". An unknown key is returned as such,
        /// so a missing text shows up on the screen instead of failing.
        /// </summary>
        public static string GetValue(string key)
        {
            string value;
            return _resources.TryGetValue(key, out value) ? value : key;
        }

        /// <summary>
        /// Creates the text set of the selected language: the concrete class in baseType's assembly
        /// that is baseType or derives from it and carries [LanguageResource] with the code of
        /// SelectedLanguage, or else the one with the empty code.
        /// </summary>
        public static T GetLanguageResource<T>(Type baseType)
        {
            Type[] types;
            try
            {
                types = baseType.Assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                types = e.Types.Where(t => t != null).ToArray();
            }

            List<Type> candidates = types
                .Where(t => !t.IsAbstract && baseType.IsAssignableFrom(t) && typeof(T).IsAssignableFrom(t))
                .ToList();
            string code = SelectedLanguage?.Value;
            Type selected = candidates.FirstOrDefault(t => HasLanguageCode(t, code))
                ?? candidates.FirstOrDefault(t => HasLanguageCode(t, ""));
            if (selected == null)
            {
                throw new InvalidOperationException("No text class for language '" + code + "' derives from " + baseType.FullName + ".");
            }
            return (T)Activator.CreateInstance(selected);
        }

        /// <summary>
        /// Adds every readable string property of resource as "&lt;name of T&gt;.&lt;property&gt;",
        /// e.g. "CustomContent.LoginOhje" for a CustomContentFI passed as CustomContent.
        /// </summary>
        public static void AddResourcesToDictionary<T>(T resource)
        {
            string prefix = typeof(T).Name;
            foreach (PropertyInfo property in resource.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (property.PropertyType == typeof(string) && property.CanRead && property.GetIndexParameters().Length == 0)
                {
                    _resources[prefix + "." + property.Name] = (string)property.GetValue(resource);
                }
            }
        }

        private static bool HasLanguageCode(Type type, string code)
        {
            return type.GetCustomAttributes<LanguageResourceAttribute>(false).Any(a => a.Code == code);
        }
    }
}
