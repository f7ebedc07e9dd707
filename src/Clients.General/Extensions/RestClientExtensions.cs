using System;
using System.Threading;
using RestSharp;
using Serilog;

namespace Clients.General.Extensions
{
    /// <summary>
    /// Синхронное выполнение запросов RestClient с логированием ошибок
    /// </summary>
    public static class RestClientExtensions
    {
        /// <summary>
        /// Выполнить запрос
        /// </summary>
        /// <param name="client">Клиент</param>
        /// <param name="request">Запрос</param>
        /// <param name="logger">Логгер для неуспешных ответов</param>
        /// <returns>Ответ сервера или ответ с описанием ошибки</returns>
        /// <exception cref="TimeoutException">Сервер не ответил за время ожидания клиента</exception>
        public static RestResponse Execute(this RestClient client, RestRequest request, ILogger logger)
        {
            return CheckResponse(client.Execute(request), logger);
        }

        /// <summary>
        /// Выполнить запрос и десериализовать ответ сериализатором клиента
        /// </summary>
        /// <typeparam name="T">Тип данных ответа</typeparam>
        /// <param name="client">Клиент</param>
        /// <param name="request">Запрос</param>
        /// <param name="logger">Логгер для неуспешных ответов</param>
        /// <returns>Ответ сервера или ответ с описанием ошибки</returns>
        /// <exception cref="TimeoutException">Сервер не ответил за время ожидания клиента</exception>
        public static RestResponse<T> Execute<T>(this RestClient client, RestRequest request, ILogger logger)
        {
            return CheckResponse(client.Execute<T>(request), logger);
        }

        /// <summary>
        /// Выполнить запрос за несколько попыток, не выбрасывая исключений
        /// </summary>
        /// <param name="client">Клиент</param>
        /// <param name="request">Запрос</param>
        /// <param name="logger">Логгер для неудачных попыток</param>
        /// <param name="attempts">Наибольшее число попыток</param>
        /// <param name="delaySeconds">Пауза между попытками в секундах</param>
        public static void SafeExecute(this RestClient client, RestRequest request, ILogger logger, int attempts, int delaySeconds)
        {
            for (var attempt = 1; attempt <= attempts; attempt++)
            {
                if (attempt > 1)
                {
                    Thread.Sleep(TimeSpan.FromSeconds(delaySeconds));
                }

                try
                {
                    if (client.Execute(request, logger).IsSuccessful)
                    {
                        return;
                    }
                }
                catch (Exception exc)
                {
                    logger.Warning(exc, "Attempt {Attempt} of {Attempts} failed: {ErrorMessage}", attempt, attempts, exc.Message);
                }
            }
        }

        private static TResponse CheckResponse<TResponse>(TResponse response, ILogger logger) where TResponse : RestResponse
        {
            if (response.IsSuccessful)
            {
                return response;
            }

            logger.Warning("Request {Method} {Resource} failed: {StatusCode} {ErrorMessage}",
                           response.Request?.Method, response.Request?.Resource, (int)response.StatusCode, response.ErrorMessage);

            if (response.ResponseStatus == ResponseStatus.TimedOut)
            {
                throw new TimeoutException(response.ErrorMessage ?? "The request timed out");
            }

            return response;
        }
    }
}
