/*
 * Runs a MineTra server inside the test process and hands tests its address, state and a matching
 * client config. InitializeAsync starts it before any test and DisposeAsync shuts it down, so App,
 * State and Url work only in between.
 */
using System.Linq;
using System.Threading.Tasks;
using Clients.MineTra.Models;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace Clients.MineTra.Tests
{
    /// <summary>
    /// Заглушка сервера MineTra, запущенная в процессе тестов на свободном порту
    /// </summary>
    public sealed class ServerFixture : IAsyncLifetime
    {
        public const string Token = "3f1c2a9e-5b7d-4c11-9a8e-0d6f2b4c8e71";

        public WebApplication App { get; private set; }
        public MineTraServer State => App.Services.GetRequiredService<MineTraServer>();
        /// <summary>
        /// Port 0 was requested, so this is the port the system actually assigned after startup.
        /// </summary>
        public string Url => App.Urls.First();

        public static async Task<WebApplication> Start(string pointId)
        {
            var app = MineTraServer.Create("--urls", "http://127.0.0.1:0", "--token", Token, "--point-id", pointId);
            await app.StartAsync();
            return app;
        }

        /// <summary>
        /// A different token gives a config that does not match the token the server was started
        /// with.
        /// </summary>
        public MineTraConfig Config(string token = Token)
        {
            return new MineTraConfig { Server = Url, Token = token };
        }

        public async Task InitializeAsync()
        {
            // Start is static, so another server with a different point id can be run alongside
            // this one.
            App = await Start("point-1");
        }

        public async Task DisposeAsync()
        {
            await App.DisposeAsync();
        }
    }
}
