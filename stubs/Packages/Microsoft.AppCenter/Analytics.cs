// Stand-in for Microsoft.AppCenter.Analytics, which no registry serves here: an event is
// printed as one line.
using System;

namespace Microsoft.AppCenter.Analytics
{
    public class Analytics
    {
        public static void TrackEvent(string name)
        {
            Console.Out.WriteLine("[AppCenter] event " + name);
        }
    }
}
