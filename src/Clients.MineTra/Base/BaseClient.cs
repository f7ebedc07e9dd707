/*
 * Builds the shared state that derived clients reuse: a RestSharp client aimed at the configured
 * server with a 20-second timeout, an authenticator built from the same config and logger, and
 * Newtonsoft JSON serialization.
 */
using Clients.MineTra.Models;
using LazyCache;
using Newtonsoft.Json;
using RestSharp;
using RestSharp.Serializers.NewtonsoftJson;
using Serilog;
using System;
using System.Net;

namespace Clients.MineTra.Base 
{
    public abstract class BaseClient
    {
        public RestClient RestClient { get; private set; }
        public MineTraConfig MineTraConfig { get; private set; }
        public ILogger Logger { get; private set; }
        public IAppCache AppCache { get; private set; }

        protected BaseClient(
            MineTraConfig mineTraConfig,
            ILogger logger,
            IAppCache appCache = null)
        {
            MineTraConfig = mineTraConfig;
            Logger = logger;
            // Callers that pass no cache get a default CachingService.
            AppCache = appCache ?? new CachingService();

            // This static setting applies process-wide, not just to this client.
            ServicePointManager.UseNagleAlgorithm = false;

            var options = new RestClientOptions()
            {
                BaseUrl = new Uri(MineTraConfig.Server),
                MaxTimeout = (int)TimeSpan.FromSeconds(20).TotalMilliseconds
            };
            RestClient = new RestClient(options)
            {
                Authenticator = new Authenticator(mineTraConfig, Logger)
            };
            // Registers the Newtonsoft serializer in place of RestSharp's default JSON serializer.
            RestClient.UseNewtonsoftJson();
        }
    }
}
