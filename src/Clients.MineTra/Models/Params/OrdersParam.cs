using Clients.MineTra.Models.Order;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Clients.MineTra.Models.Params
{
    /// <summary>
    /// Параметры для отправки заказов
    /// </summary>
    public class OrdersParam
    {
        /// <summary>
        /// Идентификатор запроса
        /// </summary>
        [JsonProperty("request_id")]
        public Guid RequestId { get; set; }

        /// <summary>
        /// Список заказов
        /// </summary>
        [JsonProperty("orders")]
        public List<OrderSummary> Orders { get; set; }

        /// <summary>
        /// Создание параметров для отправки заказов
        /// </summary>
        /// <param name="orders">Список заказов</param>
        /// <param name="requestId">Идентификатор запроса</param>
        public OrdersParam(List<OrderSummary> orders, Guid requestId)
        {
            // The list is stored by reference, so later changes alter what is sent. Each send
            // should get its own requestId.
            Orders = orders;
            RequestId = requestId;
        }
    }
}
