using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Clients.MineTra.Models.Params
{
    /// <summary>
    /// Параметры для отправки списка блюд (товаров)
    /// </summary>
    public class ItemsParam
    {
        /// <summary>
        /// Идентификатор запроса. При любой отправке категорий,
        /// должен быть уникальный request_id
        /// </summary>
        [JsonProperty("request_id")]
        public Guid RequestId { get; set; }

        /// <summary>
        /// Список блюд (товаров)
        /// </summary>
        [JsonProperty("items")]
        public List<Item> Items { get; set; }

        /// <summary>
        /// Создание параметров для отправки списка блюд (товаров)
        /// </summary>
        /// <param name="items">Список блюд (товаров)</param>
        /// <param name="requestId">Идентификатор запроса</param>
        public ItemsParam(List<Item> items, Guid requestId)
        {
            // The list is stored by reference, not copied, so changes made before sending change
            // the body. Pass a fresh requestId for every send.
            RequestId = requestId;
            Items = items;
        }
    }
}
