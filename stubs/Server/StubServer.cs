// Stands in for the union's web API server: starts the API (/api/...), the news feeds (/feed/...) and the
// file addresses on 127.0.0.1, in process for tests (StubServer.StartAsync) or from Program.Main.
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Hosting.Server;
using Microsoft.AspNetCore.Hosting.Server.Features;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace Server
{
    public static class StubServer
    {
        /// <summary>Starts the server on 127.0.0.1 (port 0 = a free port) with a fresh store from seed.json.</summary>
        public static async Task<RunningServer> StartAsync(int port = 0)
        {
            var app = Build(Array.Empty<string>(), $"http://127.0.0.1:{port}", false);
            await app.StartAsync();
            return new RunningServer(app);
        }

        /// <param name="url">Address to listen on; null leaves it to the arguments (--urls)</param>
        /// <param name="kirjaaPyynnot">Print one line per request</param>
        internal static WebApplication Build(string[] args, string url, bool kirjaaPyynnot)
        {
            var builder = WebApplication.CreateBuilder(new WebApplicationOptions { Args = args, ContentRootPath = AppContext.BaseDirectory });
            builder.Logging.SetMinimumLevel(LogLevel.Warning);
            if (url != null)
            {
                builder.WebHost.UseUrls(url);
            }
            // --state <file>: the server's state outlives one start (see Store.Tila).
            var tila = builder.Configuration["state"];
            var store = tila != null && File.Exists(tila) ? Store.Load(tila) : Store.Load();
            store.Tila = tila;
            builder.Services.AddSingleton(store);
            var app = builder.Build();
            if (kirjaaPyynnot)
            {
                app.Use(async (c, next) =>
                {
                    await next();
                    Console.WriteLine($"{c.Request.Method} {c.Request.Path}{c.Request.QueryString} -> {c.Response.StatusCode}");
                });
            }
            if (tila != null)
            {
                app.Use(async (c, next) =>
                {
                    await next();
                    lock (store)
                    {
                        store.Tallenna();
                    }
                });
            }
            Api.Map(app, store);
            Tiedostot.Map(app, store);
            return app;
        }
    }

    /// <summary>A started server: its addresses and store; dispose to stop it.</summary>
    public sealed class RunningServer : IAsyncDisposable
    {
        private readonly WebApplication app;

        internal RunningServer(WebApplication app)
        {
            this.app = app;
            Store = app.Services.GetRequiredService<Store>();
            var osoite = app.Services.GetRequiredService<IServer>().Features.Get<IServerAddressesFeature>().Addresses.First();
            BaseAddress = new Uri(osoite.TrimEnd('/') + "/");
        }

        /// <summary>http://127.0.0.1:PORT/</summary>
        public Uri BaseAddress { get; }

        /// <summary>The web API address (KILTA_WEBAPI_URL): http://127.0.0.1:PORT/api/</summary>
        public string ApiUrl => BaseAddress + "api/";

        /// <summary>The news feed root (KILTA_FEED_URL): http://127.0.0.1:PORT/feed/</summary>
        public string FeedUrl => BaseAddress + "feed/";

        public Store Store { get; }

        /// <summary>The last one-time code sent (Garvivel's SMS), or null.</summary>
        public string LastCode
        {
            get
            {
                lock (Store)
                {
                    return Store.LastCode;
                }
            }
        }

        public async Task StopAsync()
        {
            await app.StopAsync();
            await app.DisposeAsync();
        }

        public async ValueTask DisposeAsync() => await StopAsync();
    }
}
