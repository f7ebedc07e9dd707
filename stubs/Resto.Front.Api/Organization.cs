// Заглушка API плагинов iiko.Front (Resto.Front.Api): тип заказа, который читает Clients.MineTra.
// Настоящий API поставляет сама iiko.Front; классы здесь стоят вместо объектов, которые она передаёт плагину.
namespace Resto.Front.Api.Data.Organization
{
    /// <summary>
    /// Вид обслуживания заказа
    /// </summary>
    public enum OrderServiceTypes
    {
        Common,
        DeliveryByCourier,
        DeliveryByClient
    }

    /// <summary>
    /// Тип заказа
    /// </summary>
    public interface IOrderType
    {
        OrderServiceTypes OrderServiceType { get; }
    }

    /// <summary>
    /// Тип заказа, какой его передаёт iiko.Front
    /// </summary>
    public class OrderType : IOrderType
    {
        public OrderServiceTypes OrderServiceType { get; set; }
    }
}
