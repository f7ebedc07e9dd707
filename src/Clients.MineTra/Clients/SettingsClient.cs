/*
 * Reads the point's settings with a GET to the settings endpoint and deserializes the body into
 * SettingsData through the shared RestClient.
 */
using System;
using Clients.MineTra.Base;
using Clients.MineTra.Interfaces;
using Clients.MineTra.Models;
using Clients.MineTra.Models.Params;
using Clients.MineTra.Models.Response;
using Clients.General.Extensions;
using LazyCache;
using RestSharp;
using Serilog;

namespace Clients.MineTra.Clients
{
    /// <summary>
    /// Клиент для взаимодействия с плагином Plugin.Restaurant на кухне из iiko.Front 
    /// </summary>
    public class SettingsClient : BaseClient, ISettingsClient
    {
        private const string UriPathApi = "api/v1/plugins/settings";

        public SettingsClient(MineTraConfig mineTraConfig, ILogger logger, IAppCache appCache = null) : base(mineTraConfig, logger, appCache) { }

        /// <summary>
        /// Получить настройки
        /// </summary>
        public RestResponse<SettingsData> GetSettings()
        {
            // Unlike the orders and ping clients, this method makes no token check, so the request
            // is sent even when the plugin is unconfigured.
            try
            {
                var request = new RestRequest { Resource = UriPathApi, Method = Method.Get };
                return RestClient.Execute<SettingsData>(request, Logger);
            }
            catch (Exception exc)
            {
                // On an exception, the typed response carries the error and leaves Data unset, so
                // callers must check for an error before reading Data.
                Logger.Error(exc, "An error occurred while getting settings: {ErrorMessage}", exc.Message);
                return new RestResponse<SettingsData>()
                {
                    ErrorException = exc,
                    ErrorMessage = exc.Message
                };
            }
        }
    }
}
