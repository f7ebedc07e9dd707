using Newtonsoft.Json;
using Resto.Front.Api.Data.Assortment;

namespace Clients.MineTra.Models
{
    /// <summary>
    /// Отправляемая категория
    /// </summary>
    public class Category
    {
        /// <summary>
        /// ИД категории
        /// </summary>
        [JsonProperty("id")]
        public System.Guid Id { get; set; }

        /// <summary>
        /// Название категории
        /// </summary>
        [JsonProperty("name")]
        public string Name { get; set; }

        /// <summary>
        /// Создание категории
        /// </summary>
        /// <param name="category">Категория iiko</param>
        public Category(IProductCategory category)
        {
            // The category must not be null. Only Id and Name are copied, and they serialize as
            // "id" and "name".
            Id = category.Id;
            Name = category.Name;
        }
    }
}
