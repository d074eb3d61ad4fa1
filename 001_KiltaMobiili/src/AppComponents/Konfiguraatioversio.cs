/*
 * Class attribute holding a configuration identifier; VersionEquals compares it with another
 * identifier by exact, case-sensitive string comparison.
 */
using System;

namespace KiltaMobiili.AppComponents
{
    [AttributeUsage(AttributeTargets.Class)]
    public class Konfiguraatioversio : System.Attribute
    {
        private string konfiguraatiotunnus;

        public Konfiguraatioversio(string konfiguraatio)
        {
            konfiguraatiotunnus = konfiguraatio;
        }

        public bool VersionEquals(string konfiguraatio)
        {
            return konfiguraatiotunnus == konfiguraatio;
        }

    }
}
