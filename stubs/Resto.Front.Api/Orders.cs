// Заглушка API плагинов iiko.Front (Resto.Front.Api): заказы и их позиции, которые читает Clients.MineTra.
// Настоящий API поставляет сама iiko.Front; классы здесь стоят вместо объектов, которые она передаёт плагину.
using System;
using System.Collections.Generic;
using Resto.Front.Api.Data.Assortment;
using Resto.Front.Api.Data.Brd;
using Resto.Front.Api.Data.Organization;

namespace Resto.Front.Api.Data.Orders
{
    /// <summary>
    /// Статус заказа
    /// </summary>
    public enum OrderStatus
    {
        New,
        Bill,
        Closed,
        Deleted
    }

    /// <summary>
    /// Статус доставки
    /// </summary>
    public enum DeliveryStatus
    {
        New,
        Closed,
        Cancelled
    }

    /// <summary>
    /// Статус позиции заказа
    /// </summary>
    public enum OrderItemStatus
    {
        New,
        ReadyForCooking,
        CookingStarted,
        Ready,
        Cancelled
    }

    /// <summary>
    /// Позиция заказа верхнего уровня
    /// </summary>
    public interface IOrderRootItem
    {
        Guid Id { get; }
        OrderItemStatus Status { get; }
    }

    /// <summary>
    /// Позиция заказа, которая готовится на кухне
    /// </summary>
    public interface IOrderCookingItem : IOrderRootItem
    {
        decimal Amount { get; }
        DateTime? CookingStartTime { get; }
        TimeSpan? CookingTime { get; }
    }

    /// <summary>
    /// Позиция-продукт
    /// </summary>
    public interface IOrderProductItem : IOrderCookingItem
    {
        IProduct Product { get; }
    }

    /// <summary>
    /// Составная позиция
    /// </summary>
    public interface IOrderCompoundItem : IOrderCookingItem
    {
        IOrderCompoundItemComponent PrimaryComponent { get; }
    }

    /// <summary>
    /// Компонент составной позиции
    /// </summary>
    public interface IOrderCompoundItemComponent
    {
        IProduct Product { get; }
    }

    /// <summary>
    /// Позиция-услуга
    /// </summary>
    public interface IOrderServiceItem : IOrderRootItem
    {
    }

    /// <summary>
    /// Заказ
    /// </summary>
    public interface IOrder
    {
        Guid Id { get; }
        int Number { get; }
        int Revision { get; }
        OrderStatus Status { get; }
        IOrderType OrderType { get; }
        IReadOnlyList<IOrderRootItem> Items { get; }
    }

    /// <summary>
    /// Заказ доставки
    /// </summary>
    public interface IDeliveryOrder : IOrder
    {
        DeliveryStatus DeliveryStatus { get; }
        DateTime CreateTime { get; }
        Guid DeliveryId { get; }
        DateTime ExpectedDeliverTime { get; }
        TimeSpan? Duration { get; }
        IAddress Address { get; }
    }

    /// <summary>
    /// Позиция заказа, какой её передаёт iiko.Front
    /// </summary>
    public abstract class OrderRootItem : IOrderRootItem
    {
        public Guid Id { get; set; } = Guid.NewGuid();
        public OrderItemStatus Status { get; set; }
    }

    /// <summary>
    /// Позиция-услуга, какой её передаёт iiko.Front
    /// </summary>
    public class OrderServiceItem : OrderRootItem, IOrderServiceItem
    {
    }

    /// <summary>
    /// Готовящаяся позиция, какой её передаёт iiko.Front
    /// </summary>
    public abstract class OrderCookingItem : OrderRootItem, IOrderCookingItem
    {
        public decimal Amount { get; set; }
        public DateTime? CookingStartTime { get; set; }
        public TimeSpan? CookingTime { get; set; }
    }

    /// <summary>
    /// Позиция-продукт, какой её передаёт iiko.Front
    /// </summary>
    public class OrderProductItem : OrderCookingItem, IOrderProductItem
    {
        public IProduct Product { get; set; }
    }

    /// <summary>
    /// Компонент составной позиции, какой его передаёт iiko.Front
    /// </summary>
    public class OrderCompoundItemComponent : IOrderCompoundItemComponent
    {
        public IProduct Product { get; set; }
    }

    /// <summary>
    /// Составная позиция, какой её передаёт iiko.Front
    /// </summary>
    public class OrderCompoundItem : OrderCookingItem, IOrderCompoundItem
    {
        public IOrderCompoundItemComponent PrimaryComponent { get; set; }
    }

    /// <summary>
    /// Заказ, какой его передаёт iiko.Front
    /// </summary>
    public class Order : IOrder
    {
        public Guid Id { get; set; } = Guid.NewGuid();
        public int Number { get; set; }
        public int Revision { get; set; }
        public OrderStatus Status { get; set; }
        public IOrderType OrderType { get; set; }
        public IReadOnlyList<IOrderRootItem> Items { get; set; }
    }

    /// <summary>
    /// Заказ доставки, какой его передаёт iiko.Front
    /// </summary>
    public class DeliveryOrder : Order, IDeliveryOrder
    {
        public DeliveryStatus DeliveryStatus { get; set; }
        public DateTime CreateTime { get; set; }
        public Guid DeliveryId { get; set; }
        public DateTime ExpectedDeliverTime { get; set; }
        public TimeSpan? Duration { get; set; }
        public IAddress Address { get; set; }
    }
}
