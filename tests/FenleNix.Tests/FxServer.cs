using System;
using System.Linq;
using System.Threading.Tasks;
using FenleNix.Platform;
using FenleNix.Platform.Models.Common;
using Microsoft.AspNetCore.Builder;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FenleNix.Tests
{
    /// <summary>
    /// A fresh FX stand-in on a free loopback port for each test; Url ends in /FXService as the
    /// app's server URL does.
    /// </summary>
    public abstract class FxServerTest : IAsyncLifetime
    {
        WebApplication app;
        protected string Url;

        public async Task InitializeAsync()
        {
            app = FXServer.Program.Build(new[] { "--urls", "http://127.0.0.1:0" });
            await app.StartAsync();
            Url = app.Urls.First() + "/FXService";
        }

        public async Task DisposeAsync() => await app.DisposeAsync();

        protected async Task<FXServerConnMdl> SignIn(string user = "jsmith", string password = "filer123")
        {
            var auth = await new stdUsers().AuthenticateUser(Url, user, password, "demo", "test-device");
            return new FXServerConnMdl(Url, auth.Signature);
        }
    }
}
