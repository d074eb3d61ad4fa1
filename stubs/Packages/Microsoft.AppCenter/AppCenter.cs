// Stand-in for Microsoft.AppCenter (App Center SDK core), which no registry serves here:
// starting App Center prints one line naming the secret string and the services.
using System;
using System.Linq;

namespace Microsoft.AppCenter
{
    public static class AppCenter
    {
        public static void Start(string appSecret, params Type[] services)
        {
            Console.Out.WriteLine("[AppCenter] start " + appSecret + " services=" +
                string.Join(",", (services ?? new Type[0]).Select(s => s?.Name)));
        }
    }
}
