/*
 * Sends a batch of orders to the upsert_batch endpoint as an HTTP PUT whose JSON body is the whole
 * OrdersParam. The call goes through the shared RestClient and logger of the base class.
 */
using System;
using Clients.MineTra.Base;
using Clients.MineTra.Interfaces;
using Clients.MineTra.Models;
using Clients.MineTra.Models.Params;
using Clients.General.Extensions;
using LazyCache;
using RestSharp;
using Serilog;

namespace Clients.MineTra.Clients
{
    /// <summary>
    /// Клиент для взаимодействия с плагином Plugin.Restaurant на кухне из iiko.Front 
    /// </summary>
    public class OrdersClient : BaseClient, IOrdersClient
    {
        private const string UriPathApi = "api/v1/plugins/orders/upsert_batch";

        public OrdersClient(MineTraConfig mineTraConfig, ILogger logger, IAppCache appCache = null) : base(mineTraConfig, logger, appCache) { }

        /// <summary>
        /// Отправить заказ
        /// </summary>
        /// <param name="orders">Параметры для отправки заказов</param>
        public RestResponse SendOrders(OrdersParam orders)
        {
            try
            {
                // A blank token, or one equal to the empty Guid's text, counts as an unconfigured
                // plugin. In that case no request is made, and the returned response carries only
                // an error message, with no exception.
                if (string.IsNullOrWhiteSpace(this.MineTraConfig.Token) || this.MineTraConfig.Token == Guid.Empty.ToString())
                {
                    return new RestResponse()
                    {
                        ErrorMessage = "Плагин не настроен, отправка заказов не произведена"
                    };
                }

                var request = new RestRequest { Resource = UriPathApi, Method = Method.Put }
                              .AddJsonBody(orders);
                return RestClient.Execute(request, Logger);
            }
            // Пробрасываем TimeoutException, чтобы код наруже смог сделать несколько попыток
            catch (TimeoutException)
            {
                // This clause has to come before the general catch, because C# requires the more
                // specific exception type to be listed first.
                throw;
            }
            catch (Exception exc)
            {
                // Every other exception is logged and turned into an error response, so callers
                // check ErrorMessage or ErrorException rather than catching.
                Logger.Error(exc, "An error occurred while sending orders: {ErrorMessage}", exc.Message);
                return new RestResponse()
                {
                    ErrorException = exc,
                    ErrorMessage = exc.Message
                };
            }
        }
    }
}
