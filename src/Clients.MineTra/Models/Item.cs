using Newtonsoft.Json;
using Resto.Front.Api.Data.Assortment;
using System;

namespace Clients.MineTra.Models
{
    /// <summary>
    /// Блюда (товары)
    /// </summary>
    public class Item
    {
        /// <summary>
        /// ИД
        /// </summary>
        [JsonProperty("id")]
        public Guid Id { get; set; }
        /// <summary>
        /// Артикул
        /// </summary>
        [JsonProperty("number")]
        public string Number { get; set; }

        /// <summary>
        /// Название
        /// </summary>
        [JsonProperty("name")]
        public string Name { get; set; }

        /// <summary>
        /// ИД категории
        /// </summary>
        [JsonProperty("category_id")]
        public Guid? CategoryId { get; set; }

        /// <summary>
        /// Создание блюда (товара)
        /// </summary>
        /// <param name="product">Товар iiko</param>
        public Item(IProduct product)
        {
            Id = product.Id;
            Number = product.Number;
            Name = product.Name;
            // A product without a category yields a null category_id instead of throwing. Number
            // and Name are copied as given.
            CategoryId = product.Category?.Id;
        }
    }
}
