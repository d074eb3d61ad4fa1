// Stand-in for DataUtils of the maker's KT.Utils.Mobile package, which no registry serves:
// reads a yes/no value written as text.
using System;

namespace KT.Utils.Mobile
{
    public static class DataUtils
    {
        /// <summary>
        /// True for "true", "1", "yes", "on", "kyllä" or "k" (any case, surrounding blanks ignored);
        /// false for anything else, null included.
        /// </summary>
        public static bool ParseBoolean(string value)
        {
            if (value == null)
            {
                return false;
            }
            switch (value.Trim().ToLowerInvariant())
            {
                case "true":
                case "1":
                case "yes":
                case "on":
                case "kyllä":
                case "k":
                    return true;
                default:
                    return false;
            }
        }
    }
}
