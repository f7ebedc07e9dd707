/*
 * Implements RestSharp's IAuthenticator by writing the configured token into the Authorization
 * header of a request. Every path returns an already completed ValueTask, so nothing is awaited.
 */
using System;
using System.Threading.Tasks;
using Clients.MineTra.Models;
using RestSharp;
using RestSharp.Authenticators;
using Serilog;

namespace Clients.MineTra.Base
{
    /// <summary>
    /// Аутентификатор
    /// </summary>
    public class Authenticator : IAuthenticator
    {
        private const string AuthHeaderName = "Authorization";

        private readonly ILogger              _logger;
        private readonly MineTraConfig _config;

        public Authenticator(MineTraConfig config, ILogger logger)
        {
            _logger = logger;
            _config = config;
        }

        /// <summary>
        /// Аутентификация
        /// </summary>
        /// <param name="client">Клиент, для которого пройдёт аутентификация</param>
        /// <param name="request">Запрос клиента</param>
        /// <returns>Пустота</returns>
        public ValueTask Authenticate(RestClient client, RestRequest request)
        {
            // A null client or null request leaves everything unchanged and still reports
            // completion instead of throwing.
            if (client is null)
            {
                return new ValueTask();
            }

            if (request is null)
            {
                return new ValueTask();
            }

            try
            {
                // The token is sent as it is, with no scheme prefix, and is read from the config
                // on every call. AddOrUpdateHeader replaces an earlier Authorization header rather
                // than adding a second one.
                request.AddOrUpdateHeader(AuthHeaderName, _config.Token);

                return new ValueTask();
            }
            catch (Exception ex)
            {
                // Failures are only logged, and the request then goes on without the header.
                _logger.Error(ex, ex.Message);

                return new ValueTask();
            }
        }
    }
}
