// Stand-in for MapUtils of the maker's KT.Utils.Mobile package, which no registry serves:
// builds the address that opens a street address in the phone's map app.
using System;

namespace KT.Utils.Mobile
{
    public static class MapUtils
    {
        /// <summary>Apple Maps search for the address.</summary>
        public static string GetiOSMapUri(string address)
        {
            return "http://maps.apple.com/?q=" + Uri.EscapeDataString(address ?? string.Empty);
        }

        /// <summary>Android geo: search for the address.</summary>
        public static string GetAndroidMapUri(string address)
        {
            return "geo:0,0?q=" + Uri.EscapeDataString(address ?? string.Empty);
        }
    }
}
