// Stand-in for Microsoft.AppCenter.Crashes, which no registry serves here: a reported error is
// printed as one line with its properties.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.AppCenter.Crashes
{
    public class Crashes
    {
        public static void TrackError(Exception exception, IDictionary<string, string> properties = null)
        {
            var props = properties == null ? "" : " " + string.Join(" ", properties.Select(p => p.Key + "=" + p.Value));
            Console.Out.WriteLine("[AppCenter] error " + exception?.GetType().Name + ": " +
                exception?.Message?.Replace(Environment.NewLine, " ").Replace("\n", " ") + props);
        }
    }
}
