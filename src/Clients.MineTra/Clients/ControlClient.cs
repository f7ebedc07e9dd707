/*
 * Sends pause, resume, boost and unboost commands and status queries to the restaurant plugin API.
 * Each method builds a request on a relative path and runs it through the base class's RestClient
 * with the logger; any thrown exception is logged and returned inside a RestResponse instead of
 * being rethrown. The four commands use PATCH, and only pause and boost have JSON bodies, whose
 * field names match those read back into StatusData by the two GET calls. CheckConnection also
 * rewrites the shared client's base URL, and that URL stays in effect for every later call on this
 * instance.
 */
using System;
using Clients.MineTra.Base;
using Clients.MineTra.Interfaces;
using Clients.MineTra.Models;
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
    public class ControlClient : BaseClient, IControlClient
    {
        /// <summary>
        /// These are relative paths, resolved against the client's base URL; the status path serves
        /// both GetStatus and CheckConnection.
        /// </summary>
        private const string UriPathApiPause  = "api/v1/plugins/restaurant/pause";
        private const string UriPathApiResume = "api/v1/plugins/restaurant/resume";
        private const string UriPathApiBoost  = "api/v1/plugins/restaurant/boost";
        private const string UriPathApiUnBoost = "api/v1/plugins/restaurant/unboost";
		private const string UriPathApiStatus = "api/v1/plugins/restaurant/status";

        /// <summary>
        /// The cache is optional and is passed straight on to the base class.
        /// </summary>
        public ControlClient(MineTraConfig mineTraConfig, ILogger logger, IAppCache appCache = null) : base(mineTraConfig, logger, appCache) { }

        /// <summary>
        /// Пауза
        /// </summary>
        /// <param name="minutes">Требуемое время паузы в минутах</param>
        public RestResponse Pause(int minutes)
        {
            try
            {
                // Pause(10) sends a body with paused_for set to 10. The minutes are forwarded
                // unchecked, so zero or negative values reach the server as they are.
                var request = new RestRequest { Resource = UriPathApiPause, Method = Method.Patch }
                              .AddJsonBody(new
                              {
                                  paused_for = minutes,
                              });
                return RestClient.Execute(request, Logger);
            }
            catch (Exception exc)
            {
                Logger.Error(exc, "An error occurred while sending 'pause' request: {ErrorMessage}", exc.Message);
                // Callers detect failure through ErrorException and ErrorMessage on the returned
                // response, never through a thrown exception.
                return new RestResponse()
                {
                    ErrorException = exc,
                    ErrorMessage = exc.Message
                };
            }
        }

        /// <summary>
        /// Возобновление приготовления
        /// </summary>
        public RestResponse Resume()
        {
            try
            {
                // Resume sends no body; the request only needs to reach the path.
                var request = new RestRequest { Resource = UriPathApiResume, Method = Method.Patch };
                return RestClient.Execute(request, Logger);
            }
            catch (Exception exc)
            {
                Logger.Error(exc, "An error occurred while sending 'resume' request: {ErrorMessage}", exc.Message);
                return new RestResponse()
                {
                    ErrorException = exc,
                    ErrorMessage   = exc.Message
                };
            }
        }

        /// <summary>
        /// Ускорение приготовления
        /// </summary>
        /// <param name="minutes">Требуемое время буста в минутах</param>
        /// <param name="ratio">Коэффициент ускорения. Например 0.9 уменьшит время приготовления на 10%</param>
        public RestResponse Boost(int minutes, float ratio)
        {
            try
            {
                // Boost(15, 0.9f) sends boosted_for 15 and boost_ratio 0.9, the same names that
                // StatusData reads back as BoostedFor and BoostRatio.
                var request = new RestRequest { Resource = UriPathApiBoost, Method = Method.Patch }
                              .AddJsonBody(new
                              {
                                  boosted_for  = minutes,
                                  boost_ratio = ratio,
                              });
                return RestClient.Execute(request, Logger);
            }
            catch (Exception exc)
            {
                Logger.Error(exc, "An error occurred while sending 'boost' request: {ErrorMessage}", exc.Message);
                return new RestResponse()
                {
                    ErrorException = exc,
                    ErrorMessage   = exc.Message
                };
            }
        }

        /// <summary>
        /// Отключение ускорения приготовления
        /// </summary>
        public RestResponse UnBoost()
        {
            try
            {
                // Like Resume, this is a PATCH with no body.
                var request = new RestRequest { Resource = UriPathApiUnBoost, Method = Method.Patch };
                return RestClient.Execute(request, Logger);
            }
            catch (Exception exc)
            {
                Logger.Error(exc, "An error occurred while sending 'unboost' request: {ErrorMessage}", exc.Message);
                return new RestResponse()
                {
                    ErrorException = exc,
                    ErrorMessage   = exc.Message
                };
            }
        }

		/// <summary>
		/// Получить текущий статус приготовления
		/// </summary>
		public RestResponse<StatusData> GetStatus()
		{
			try
			{
				var request = new RestRequest { Resource = UriPathApiStatus, Method = Method.Get };
				// The generic Execute deserializes the body into StatusData. On the exception
				// path, Data stays unset.
				return RestClient.Execute<StatusData>(request, Logger);
			}
			catch (Exception exc)
			{
				Logger.Error(exc, "An error occurred while getting status of point: {ErrorMessage}", exc.Message);
				return new RestResponse<StatusData>()
				{
					ErrorException = exc,
					ErrorMessage   = exc.Message
				};
			}
		}


		/// <summary>
		/// Проверить соединение с сервером
		/// </summary>
		public RestResponse<StatusData> CheckConnection(string server)
		{
			try
			{
				// The request is built before the base URL changes. The assignment is never undone
				// afterwards, so every later call on this client targets the given server. A null
				// or non-absolute server string makes the Uri constructor throw before the
				// assignment happens, and the exception lands in the catch below.
				var request = new RestRequest { Resource = UriPathApiStatus, Method = Method.Get };

				//Если вдруг изменили адрес сервера то в клиенте он не поменялся
				RestClient.Options.BaseUrl = new Uri(server);
				return RestClient.Execute<StatusData>(request, Logger);
			}
			catch (Exception exc)
			{
				Logger.Error(exc, "An error occurred while trying to connect to server {Server}: {ErrorMessage}", RestClient.Options.BaseUrl.ToString(), exc.Message);
				return new RestResponse<StatusData>()
				{
					ErrorException = exc,
					ErrorMessage = exc.Message
				};
			}
		}
	}
}
