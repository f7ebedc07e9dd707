/*
 * Converts iiko Front orders into the JSON shape sent as the orders list of OrdersParam.
 * FromIikoOrder chooses between a delivery-aware constructor and a plain one. Each maps service
 * type and status to lower-case codes through private helpers and turns every root item into an
 * OrderItem. OrderItem in turn picks a constructor for product, compound or service items and maps
 * kitchen item status the same way. The mappers return null for values they do not handle, and the
 * Json.NET attributes drop empty delivery fields, so a plain order carries no delivery data.
 */
using Newtonsoft.Json;
using Resto.Front.Api.Data.Brd;
using Resto.Front.Api.Data.Orders;
using System;
using System.Collections.Generic;
using Resto.Front.Api.Data.Organization;
using System.Linq;

namespace Clients.MineTra.Models.Order
{
    public class OrderSummary
    {
        /// <summary>
        /// ИД 
        /// </summary>
        [JsonProperty("id")]
        public Guid Id { get; set; }

        /// <summary>
        /// Номер
        /// </summary>
        [JsonProperty("number")]
        public int Number { get; set; }

        /// <summary>
        /// Статус
        /// </summary>
        /// <remarks>
        /// created - Создание
        /// bill - Пречек
        /// closed - Закрытие
        /// deleted - Удаление
        /// </remarks>
        [JsonProperty("status")]
        public string Status { get; set; }

        /// <summary>
        /// Версия
        /// </summary>
        [JsonProperty("version")]
        public int VersionId { get; set; }

        /// <summary>
        /// Уникальный тип заказа
        /// </summary>
        /// <remarks>
        /// hall - В зале
        /// delivery - Доставка
        /// self_delivery - Самовывоз
        /// </remarks>
        [JsonProperty("service_type")]
        public string ServiceType { get; set; }

        /// <summary>
        /// Дата и время создания
        /// </summary>
        [JsonProperty("external_created_at")]
        public DateTime CreateTime { get; set; }

        /// <summary>
        /// ИД доставки
        /// </summary>
        [JsonProperty("delivery_uid", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public Guid DeliveryId { get; set; }

        /// <summary>
        /// Запланированная на дату / время доставка
        /// </summary>
        [JsonProperty("delivery_expected_at", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public DateTime ExpectedDeliverTime { get; set; }

        /// <summary>
        /// Дополнительное время доставки в секундах
        /// </summary>
        [JsonProperty("delivery_duration", NullValueHandling = NullValueHandling.Ignore)]
        public int? Duration { get; set; }

        /// <summary>
        /// Адрес доставки
        /// </summary>
        [JsonProperty("delivery_address", NullValueHandling = NullValueHandling.Ignore)]
        public string Address { get; set; }


        /// <summary>
        /// Список позиций
        /// </summary>
        [JsonProperty("items", NullValueHandling = NullValueHandling.Ignore)]
        public IReadOnlyList<OrderItem> Items { get; set; }

        /// <summary>
        /// Delivery orders take their status from DeliveryStatus rather than the order status. They
        /// are the only ones that fill CreateTime, the delivery id, the expected time, the duration
        /// and the address.
        /// </summary>
        public OrderSummary(IDeliveryOrder order)
        {
            ServiceType = GetStringServiceType(order.OrderType.OrderServiceType);
            Id = order.Id;
            Number = order.Number;
            VersionId = order.Revision;
            Status = GetStringDeliveryStatus(order.DeliveryStatus);
            CreateTime = order.CreateTime;
            // A null item collection leaves Items null, and the items key is then left out of the
            // JSON. Items of an unhandled kind become null entries in the list.
            Items = 
                order.Items
                     ?.Select(item => OrderItem.ConvertFrom(item))
                     .ToList();
            DeliveryId = order.DeliveryId;
            ExpectedDeliverTime = order.ExpectedDeliverTime;
            if (order.Duration.HasValue)
            {
                // Seconds are rounded to the nearest whole number, with halves going to even: a
                // 15-minute duration gives 900, and 90.5 seconds gives 90.
                Duration = Convert.ToInt32(order.Duration.Value.TotalSeconds);
            }
            Address = GetStringAddress(order.Address);
        }

        /// <summary>
        /// The delivery properties keep their defaults here. DefaultValueHandling.Ignore drops the
        /// empty Guid and the default DateTime, and NullValueHandling.Ignore drops the null
        /// duration and address.
        /// </summary>
        public OrderSummary(IOrder order)
        {
            ServiceType = GetStringServiceType(order.OrderType.OrderServiceType);
            Id = order.Id;
            Number = order.Number;
            VersionId = order.Revision;
            Status = GetStringStatus(order.Status);
            Items = 
                order.Items
                     ?.Select(item => OrderItem.ConvertFrom(item))
                     .ToList();
            Duration = default;
        }
        
        /// <summary>
        /// The delivery check must come first. With the static type IOrder, the call below always
        /// binds to the plain constructor, so a delivery order would lose its delivery fields.
        /// </summary>
        public static OrderSummary FromIikoOrder(IOrder order)
        {
            if (order is IDeliveryOrder deliveryOrder)
            {
                return new OrderSummary(deliveryOrder);
            }

            return new OrderSummary(order);
        }

        /// <summary>
        /// Any value other than the three handled ones gives null. That null is still written out
        /// as service_type, because this property does not ignore nulls.
        /// </summary>
        private string GetStringServiceType(OrderServiceTypes serviceType)
        {
            if (serviceType == OrderServiceTypes.Common)
            {
                return "hall";
            }

            if (serviceType == OrderServiceTypes.DeliveryByCourier)
            {
                return "delivery";
            }

            if (serviceType == OrderServiceTypes.DeliveryByClient)
            {
                return "self_delivery";
            }

            return null;
        }

        /// <summary>
        /// Only Closed and Cancelled are told apart; every other delivery status, whatever stage it
        /// is at, is reported as created.
        /// </summary>
        private string GetStringDeliveryStatus(DeliveryStatus status)
        {
            if (status == DeliveryStatus.Closed)
            {
                return "closed";
            }

            if (status == DeliveryStatus.Cancelled)
            {
                return "cancelled";
            }

            return "created";
        }

        /// <summary>
        /// New, Bill, Closed and Deleted map to the codes in the Status remarks, and any other
        /// value yields null.
        /// </summary>
        private string GetStringStatus(OrderStatus status)
        {
            if (status == OrderStatus.New)
            {
                return "created";
            }

            if (status == OrderStatus.Bill)
            {
                return "bill";
            }

            if (status == OrderStatus.Closed)
            {
                return "closed";
            }

            if (status == OrderStatus.Deleted)
            {
                return "deleted";
            }

            return null;
        }

        /// <summary>
        /// Joins city, street, house and entrance into one line after a city prefix. Null parts
        /// become empty strings, so a missing entrance leaves a trailing space. A null address
        /// gives null, and the property is then omitted.
        /// </summary>
        private string GetStringAddress(IAddress address)
        {
            if (address != null)
            {
                return string.Format("г. {0}, {1} {2} {3}", address.Street.City.Name ?? "", address.Street.Name ?? "", address.House ?? "", address.Entrance ?? "");
            }

            return null;
        }
    }


    /// <summary>
    /// One order line as sent inside OrderSummary.Items; which fields get filled depends on the
    /// constructor that ConvertFrom picks.
    /// </summary>
    public class OrderItem
    {
        /// <summary>
        /// ИД
        /// </summary>
        [JsonProperty("id")]
        public Guid Id { get; set; }
        
        /// <summary>
        /// ИД блюда
        /// </summary>
        [JsonProperty("product_id")]
        public Guid ProductId { get; set; }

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
        /// Количество / Вес
        /// </summary>
        [JsonProperty("amount")]
        public decimal Amount { get; set; }

        /// <summary>
        /// Статус
        /// </summary>
        /// <remarks>
        /// created - Создание
        /// cooking - Приготовление
        /// cooked - Готово
        /// canceled - Отмена
        /// </remarks>
        [JsonProperty("status")]
        public string Status { get; set; }

        /// <summary>
        /// ИД категории
        /// </summary>
        [JsonProperty("category_id")]
        public Guid? CategoryId { get; set; }

        /// <summary>
        /// Время начала приготовления
        /// </summary>
        [JsonProperty("cooking_start_time")]
        public DateTime? CookingStartTime { get; set; }

        /// <summary>
        /// Время приготовления в секундах
        /// </summary>
        [JsonProperty("cooking_time")]
        public int? CookingTime { get; set; }

        /// <summary>
        /// Product items carry the product's article, name and category. Cooking time is converted
        /// to whole seconds in the same way as the order duration, so 2 minutes gives 120, and it
        /// stays null when unset.
        /// </summary>
        public OrderItem(IOrderProductItem item)
        {
            Id = item.Id;
            ProductId = item.Product.Id;
            Number = item.Product?.Number;
            Name = item.Product?.Name;
            Amount = item.Amount;
            Status = GetItemStatus(item);
            CookingStartTime = item.CookingStartTime;
            if (item.CookingTime.HasValue)
            {
                CookingTime = Convert.ToInt32(item.CookingTime.Value.TotalSeconds);
            }
            
            CategoryId = item.Product?.Category?.Id;
        }

        /// <summary>
        /// Compound items take their id, article and name from the primary component's product.
        /// CategoryId is not filled and stays null.
        /// </summary>
        public OrderItem(IOrderCompoundItem item)
        {
            Id = item.Id;
            ProductId = item.PrimaryComponent.Product.Id;
            Number = item.PrimaryComponent.Product.Number;
            Name = item.PrimaryComponent.Product.Name;
            Amount = item.Amount;
            Status = GetItemStatus(item);
            CookingStartTime = item.CookingStartTime;
            if (item.CookingTime.HasValue)
            {
                CookingTime = Convert.ToInt32(item.CookingTime.Value.TotalSeconds);
            }
        }

        /// <summary>
        /// Service items carry only id and status. ProductId stays the empty Guid, Amount stays
        /// zero, and Number and Name stay null; since these properties have no ignore handling,
        /// they are still sent.
        /// </summary>
        public OrderItem(IOrderServiceItem item)
        {
            Id = item.Id;
            Status = GetItemStatus(item);
        }

        /// <summary>
        /// The checks run product, compound, service in that order, and the first match wins; any
        /// other kind of root item gives null.
        /// </summary>
        public static OrderItem ConvertFrom(IOrderRootItem rootItem)
        {
            if (rootItem is IOrderProductItem productItem)
            {
                return new OrderItem(productItem);
            }

            if (rootItem is IOrderCompoundItem compoundItem)
            {
                return new OrderItem(compoundItem);
            }

            if (rootItem is IOrderServiceItem serviceItem)
            {
                return new OrderItem(serviceItem);
            }

            return null;
        }

        /// <summary>
        /// Both New and ReadyForCooking are reported as created, and any status outside the five
        /// handled ones gives null.
        /// </summary>
        private string GetItemStatus(IOrderRootItem item)
        {
            if (item.Status == OrderItemStatus.New || item.Status == OrderItemStatus.ReadyForCooking)
            {
                return "created";
            }

            if (item.Status == OrderItemStatus.CookingStarted)
            {
                return "cooking";
            }

            if (item.Status == OrderItemStatus.Ready)
            {
                return "cooked";
            }

            if (item.Status == OrderItemStatus.Cancelled)
            {
                return "canceled";
            }

            return null;
        }
    }
}
