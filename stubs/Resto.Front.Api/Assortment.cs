// Заглушка API плагинов iiko.Front (Resto.Front.Api): типы номенклатуры, которые читает Clients.MineTra.
// Настоящий API поставляет сама iiko.Front; классы здесь стоят вместо объектов, которые она передаёт плагину.
using System;

namespace Resto.Front.Api.Data.Assortment
{
    /// <summary>
    /// Категория продуктов
    /// </summary>
    public interface IProductCategory
    {
        Guid Id { get; }
        string Name { get; }
    }

    /// <summary>
    /// Продукт (блюдо, товар)
    /// </summary>
    public interface IProduct
    {
        Guid Id { get; }
        string Number { get; }
        string Name { get; }
        IProductCategory Category { get; }
    }

    /// <summary>
    /// Категория продуктов, какой её передаёт iiko.Front
    /// </summary>
    public class ProductCategory : IProductCategory
    {
        public Guid Id { get; set; } = Guid.NewGuid();
        public string Name { get; set; }
    }

    /// <summary>
    /// Продукт, какой его передаёт iiko.Front
    /// </summary>
    public class Product : IProduct
    {
        public Guid Id { get; set; } = Guid.NewGuid();
        public string Number { get; set; }
        public string Name { get; set; }
        public IProductCategory Category { get; set; }
    }
}
