// Stands in for the union's web API server as a program:
//   dotnet run --project stubs/Server -- --urls http://127.0.0.1:PORT
// (without --urls it listens on http://127.0.0.1:5123; with --state <file> its data and sign-ins are kept in
// that file from one start to the next). One-time codes are printed here in place of SMS.
using Microsoft.AspNetCore.Builder;

using System;
using System.Linq;

namespace Server
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var url = args.Any(x => x.StartsWith("--urls", StringComparison.Ordinal)) ? null : "http://127.0.0.1:5123";
            var app = StubServer.Build(args, url, true);
            app.Lifetime.ApplicationStarted.Register(() =>
            {
                foreach (var osoite in app.Urls)
                {
                    Console.WriteLine($"Server: web API {osoite.TrimEnd('/')}/api/, news feeds {osoite.TrimEnd('/')}/feed/ (Ctrl+C stops)");
                }
            });
            app.Run();
        }
    }
}
