using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Clients.MineTra.Models.Params
{
    /// <summary>
    /// Параметры для отправки списка категорий
    /// </summary>
    public class CategoriesParam
    {
        /// <summary>
        /// Идентификатор запроса. При любой отправке категорий,
        /// должен быть уникальный request_id
        /// </summary>
        [JsonProperty("request_id")]
        public Guid RequestId { get; set; }

        /// <summary>
        /// Список категорий
        /// </summary>
        [JsonProperty("categories")]
        public List<Category> Categories { get; set; }

        /// <summary>
        /// Создание параметров для отправки списка категорий
        /// </summary>
        /// <param name="categories">Список категорий</param>
        /// <param name="requestId">Идентификатор запроса</param>
        public CategoriesParam(List<Category> categories, Guid requestId)
        {
            // The list is stored by reference, not copied, so changes made before sending change
            // the body. Pass a fresh requestId for every send.
            RequestId = requestId;
            Categories = categories;
        }
    }
}
