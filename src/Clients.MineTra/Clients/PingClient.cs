/*
 * Sends a PATCH with no body to the ping endpoint through SafeExecute, and only when a token is
 * configured.
 */
using System;
using Clients.MineTra.Base;
using Clients.MineTra.Interfaces;
using Clients.MineTra.Models;
using Clients.General.Extensions;
using LazyCache;
using RestSharp;
using Serilog;

namespace Clients.MineTra.Clients
{
    /// <summary>
    /// Клиент для взаимодействия с плагином Plugin.Restaurant на кухне из iiko.Front 
    /// </summary>
    public class PingClient : BaseClient, IPingClient
    {
        private const string UriPathApi = "api/v1/plugins/ping";

        public PingClient(MineTraConfig mineTraConfig, ILogger logger, IAppCache appCache = null) : base(mineTraConfig, logger, appCache) { }

        /// <summary>
        ///  Отправить пинг
        /// </summary>
        public void SendPing()
        {
            try
            {
                // When the token is blank or equals the empty Guid's text, the ping is skipped
                // silently.
                if (string.IsNullOrWhiteSpace(this.MineTraConfig.Token) || this.MineTraConfig.Token == Guid.Empty.ToString())
                {
                    return;
                }

                var request = new RestRequest { Resource = UriPathApi, Method = Method.Patch };
                // The result of SafeExecute is not used, so the caller gets nothing back.
                RestClient.SafeExecute(request, Logger, 5, 1);
            }
            catch (Exception exc)
            {
                // Exceptions are logged and swallowed, so a failed ping never reaches the caller.
                Logger.Error(exc, "An error occurred while sending ping: {ErrorMessage}", exc.Message);
            }
        }
    }
}
