// Stand-in for the FX server, which can't be had here. It answers every route FenleNix.Platform
// calls, under any base path, from seed.json and from what callers send. Loopback only.
using System.Net;

namespace FXServer
{
    public static class Program
    {
        public static void Main(string[] args) => Build(args).Run();

        /// <summary>
        /// Builds the server on --urls (default http://127.0.0.1:5080); any address off this
        /// machine is refused.
        /// </summary>
        public static WebApplication Build(string[] args)
        {
            var builder = WebApplication.CreateSlimBuilder(args);
            builder.Logging.SetMinimumLevel(LogLevel.Warning);
            string urls = builder.Configuration["urls"] ?? "http://127.0.0.1:5080";
            foreach (var url in urls.Split(';', StringSplitOptions.RemoveEmptyEntries))
            {
                string host = new Uri(url.Replace("*", "0.0.0.0").Replace("+", "0.0.0.0")).Host.Trim('[', ']');
                if (host != "localhost" && !(IPAddress.TryParse(host, out var ip) && IPAddress.IsLoopback(ip)))
                    throw new ArgumentException("The FX stand-in listens on loopback only: " + url);
            }
            builder.WebHost.UseUrls(urls);
            var app = builder.Build();
            var store = new FxStore(Path.Combine(AppContext.BaseDirectory, "seed.json"));
            app.Map("{**path}", store.Handle);
            return app;
        }
    }
}
