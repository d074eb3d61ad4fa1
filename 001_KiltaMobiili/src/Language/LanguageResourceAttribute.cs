using System;

namespace KiltaMobiili.Language
{
    /// <summary>
    /// Tags a text class with a language code ("fi", "sv", "en"). The empty code "" marks the class
    /// that LanguageManager.GetLanguageResource falls back to when the selected language has no class
    /// of its own. A class may carry several codes; a subclass does not inherit its base's codes.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = false)]
    public class LanguageResourceAttribute : Attribute
    {
        public LanguageResourceAttribute(string code)
        {
            Code = code;
        }

        public string Code { get; }
    }
}
