// Заглушка API плагинов iiko.Front (Resto.Front.Api): адрес доставки, который читает Clients.MineTra.
// Настоящий API поставляет сама iiko.Front; классы здесь стоят вместо объектов, которые она передаёт плагину.
namespace Resto.Front.Api.Data.Brd
{
    /// <summary>
    /// Город
    /// </summary>
    public interface ICity
    {
        string Name { get; }
    }

    /// <summary>
    /// Улица
    /// </summary>
    public interface IStreet
    {
        string Name { get; }
        ICity City { get; }
    }

    /// <summary>
    /// Адрес доставки
    /// </summary>
    public interface IAddress
    {
        IStreet Street { get; }
        string House { get; }
        string Entrance { get; }
    }

    /// <summary>
    /// Город, какой его передаёт iiko.Front
    /// </summary>
    public class City : ICity
    {
        public string Name { get; set; }
    }

    /// <summary>
    /// Улица, какой её передаёт iiko.Front
    /// </summary>
    public class Street : IStreet
    {
        public string Name { get; set; }
        public ICity City { get; set; }
    }

    /// <summary>
    /// Адрес доставки, какой его передаёт iiko.Front
    /// </summary>
    public class Address : IAddress
    {
        public IStreet Street { get; set; }
        public string House { get; set; }
        public string Entrance { get; set; }
    }
}
