/*
 * Checks how iiko orders and menu entries, built from the stub Resto.Front.Api classes, become
 * what the MineTra clients send: OrderSummary.FromIikoOrder for orders, and the Category and Item
 * constructors for the menu. Most checks serialize the result with the client's own Newtonsoft
 * serializer and read the JSON back. That pins the wire names and which members are left out, not
 * just property values. Soups, Borscht, HallOrder and NewDeliveryOrder are internal so that
 * ErrorPathTests and JobTests reuse them.
 */
using System;
using Clients.MineTra.Models;
using Clients.MineTra.Models.Order;
using Newtonsoft.Json.Linq;
using Resto.Front.Api.Data.Assortment;
using Resto.Front.Api.Data.Brd;
using Resto.Front.Api.Data.Orders;
using Resto.Front.Api.Data.Organization;
using RestSharp.Serializers.NewtonsoftJson;
using Xunit;

namespace Clients.MineTra.Tests
{
    /// <summary>
    /// Преобразование заказов и меню iiko в то, что клиенты отправляют на сервер
    /// </summary>
    public class ConversionTests
    {
        /// <summary>
        /// These are static, so their Guid Ids are drawn once when the class is initialised and
        /// stay the same in every test that compares against Soups.Id or Borscht.Id.
        /// </summary>
        internal static readonly ProductCategory Soups = new ProductCategory { Name = "Супы" };
        internal static readonly Product Borscht = new Product { Number = "101", Name = "Борщ", Category = Soups };

        /// <summary>
        /// Сериализация так же, как её делает клиент (Newtonsoft через RestSharp)
        /// </summary>
        private static JObject Sent(object value)
        {
            // JObject's string indexer gives null only for a missing property; a member written as
            // JSON null comes back as a null-typed JValue, so each Assert.Null on this JSON
            // requires the serializer to omit that member.
            return JObject.Parse(new JsonNetSerializer().Serialize(value));
        }

        /// <summary>
        /// Builds a hall order with service type Common, number 7 and revision 3; called with no
        /// items, as the status theory does, Items is an empty array.
        /// </summary>
        internal static Order HallOrder(OrderStatus status, params IOrderRootItem[] items)
        {
            return new Order
            {
                Number = 7,
                Revision = 3,
                Status = status,
                OrderType = new OrderType { OrderServiceType = OrderServiceTypes.Common },
                Items = items
            };
        }

        internal static DeliveryOrder NewDeliveryOrder()
        {
            // Order status is Bill here, yet the delivery test expects "created", so a delivery
            // order's status follows DeliveryStatus; the 30-minute Duration is expected as 1800
            // seconds.
            return new DeliveryOrder
            {
                Number = 12,
                Revision = 1,
                Status = OrderStatus.Bill,
                OrderType = new OrderType { OrderServiceType = OrderServiceTypes.DeliveryByCourier },
                DeliveryStatus = DeliveryStatus.New,
                CreateTime = new DateTime(2026, 12, 10, 11, 0, 0),
                DeliveryId = Guid.NewGuid(),
                ExpectedDeliverTime = new DateTime(2026, 12, 10, 13, 30, 0),
                Duration = TimeSpan.FromMinutes(30),
                Address = new Address { Street = new Street { Name = "Тверская", City = new City { Name = "Москва" } }, House = "1", Entrance = "2" },
                Items = new IOrderRootItem[] { new OrderProductItem { Product = Borscht, Amount = 1 } }
            };
        }

        [Fact]
        public void HallOrderCarriesProductCompoundAndServiceItems()
        {
            var started = new DateTime(2026, 12, 10, 12, 0, 0);
            var pizza = new Product { Number = "202", Name = "Пицца" };
            var product = new OrderProductItem { Product = Borscht, Amount = 2, Status = OrderItemStatus.CookingStarted, CookingStartTime = started, CookingTime = TimeSpan.FromMinutes(5) };
            var compound = new OrderCompoundItem { PrimaryComponent = new OrderCompoundItemComponent { Product = pizza }, Amount = 1, Status = OrderItemStatus.Ready };
            var service = new OrderServiceItem { Status = OrderItemStatus.Cancelled };
            var order = HallOrder(OrderStatus.New, product, compound, service);

            var json = Sent(OrderSummary.FromIikoOrder(order));

            Assert.Equal(order.Id, (Guid)json["id"]);
            Assert.Equal(7, (int)json["number"]);
            // Revision 3 is sent as version, and the Common service type becomes hall.
            Assert.Equal(3, (int)json["version"]);
            Assert.Equal("hall", (string)json["service_type"]);
            Assert.Equal("created", (string)json["status"]);
            // Hall orders carry no delivery fields at all, not even as nulls.
            Assert.Null(json["delivery_uid"]);
            Assert.Null(json["delivery_address"]);
            Assert.Null(json["delivery_duration"]);

            var items = (JArray)json["items"];
            Assert.Equal(3, items.Count);
            // An item's id is the order item's own Id, while product_id, number, name and
            // category_id come from its Product and that product's Category.
            Assert.Equal(product.Id, (Guid)items[0]["id"]);
            Assert.Equal(Borscht.Id, (Guid)items[0]["product_id"]);
            Assert.Equal("101", (string)items[0]["number"]);
            Assert.Equal("Борщ", (string)items[0]["name"]);
            Assert.Equal(2m, (decimal)items[0]["amount"]);
            Assert.Equal("cooking", (string)items[0]["status"]);
            Assert.Equal(Soups.Id, (Guid)items[0]["category_id"]);
            Assert.Equal(started, (DateTime)items[0]["cooking_start_time"]);
            // A CookingTime of 5 minutes is sent as whole seconds: 5 × 60 = 300.
            Assert.Equal(300, (int)items[0]["cooking_time"]);

            // A compound item takes its product from PrimaryComponent; this item has no
            // CookingTime, so cooking_time is left out.
            Assert.Equal(pizza.Id, (Guid)items[1]["product_id"]);
            Assert.Equal("202", (string)items[1]["number"]);
            Assert.Equal("cooked", (string)items[1]["status"]);
            Assert.Null(items[1]["cooking_time"]);

            // A service item has no product, so only its id and status reach the JSON and name is
            // absent.
            Assert.Equal(service.Id, (Guid)items[2]["id"]);
            Assert.Equal("canceled", (string)items[2]["status"]);
            Assert.Null(items[2]["name"]);
        }

        [Theory]
        [InlineData(OrderStatus.New, "created")]
        [InlineData(OrderStatus.Bill, "bill")]
        [InlineData(OrderStatus.Closed, "closed")]
        [InlineData(OrderStatus.Deleted, "deleted")]
        public void HallOrderStatusIsMapped(OrderStatus status, string expected)
        {
            Assert.Equal(expected, OrderSummary.FromIikoOrder(HallOrder(status)).Status);
        }

        /// <summary>
        /// Both New and ReadyForCooking become created; a service item is used because the status
        /// mapping needs no product.
        /// </summary>
        [Theory]
        [InlineData(OrderItemStatus.New, "created")]
        [InlineData(OrderItemStatus.ReadyForCooking, "created")]
        [InlineData(OrderItemStatus.CookingStarted, "cooking")]
        [InlineData(OrderItemStatus.Ready, "cooked")]
        [InlineData(OrderItemStatus.Cancelled, "canceled")]
        public void ItemStatusIsMapped(OrderItemStatus status, string expected)
        {
            var order = HallOrder(OrderStatus.New, new OrderServiceItem { Status = status });

            Assert.Equal(expected, OrderSummary.FromIikoOrder(order).Items[0].Status);
        }

        [Fact]
        public void DeliveryOrderCarriesDeliveryFieldsAndAddress()
        {
            var order = NewDeliveryOrder();

            var json = Sent(OrderSummary.FromIikoOrder(order));

            Assert.Equal("delivery", (string)json["service_type"]);
            Assert.Equal("created", (string)json["status"]);
            Assert.Equal(order.CreateTime, (DateTime)json["external_created_at"]);
            Assert.Equal(order.DeliveryId, (Guid)json["delivery_uid"]);
            Assert.Equal(order.ExpectedDeliverTime, (DateTime)json["delivery_expected_at"]);
            Assert.Equal(1800, (int)json["delivery_duration"]);
            // The address is "г. " plus city, then ", " and street, then house and entrance each
            // after a space: г. Москва, Тверская 1 2.
            Assert.Equal("г. Москва, Тверская 1 2", (string)json["delivery_address"]);
            Assert.Equal(Borscht.Id, (Guid)json["items"][0]["product_id"]);
        }

        /// <summary>
        /// DeliveryByClient maps to self_delivery and DeliveryByCourier to delivery, and the status
        /// comes from DeliveryStatus even though Status is left at New.
        /// </summary>
        [Theory]
        [InlineData(OrderServiceTypes.DeliveryByClient, DeliveryStatus.Closed, "self_delivery", "closed")]
        [InlineData(OrderServiceTypes.DeliveryByCourier, DeliveryStatus.Cancelled, "delivery", "cancelled")]
        public void DeliveryTypeAndStatusAreMapped(OrderServiceTypes type, DeliveryStatus status, string expectedType, string expectedStatus)
        {
            // Only type and delivery status are set, so Address, Duration and Items are null and
            // the conversion runs with them absent, leaving Address and Duration null.
            var order = new DeliveryOrder { OrderType = new OrderType { OrderServiceType = type }, DeliveryStatus = status };

            var summary = OrderSummary.FromIikoOrder(order);

            Assert.Equal(expectedType, summary.ServiceType);
            Assert.Equal(expectedStatus, summary.Status);
            Assert.Null(summary.Address);
            Assert.Null(summary.Duration);
        }

        [Fact]
        public void MenuCategoryAndItemsAreConverted()
        {
            var category = Sent(new Category(Soups));
            var item = Sent(new Item(Borscht));
            // A product with no Category is sent without category_id.
            var uncategorised = Sent(new Item(new Product { Number = "303", Name = "Хлеб" }));

            Assert.Equal(Soups.Id, (Guid)category["id"]);
            Assert.Equal("Супы", (string)category["name"]);
            Assert.Equal(Borscht.Id, (Guid)item["id"]);
            Assert.Equal("101", (string)item["number"]);
            Assert.Equal("Борщ", (string)item["name"]);
            Assert.Equal(Soups.Id, (Guid)item["category_id"]);
            Assert.Null(uncategorised["category_id"]);
        }
    }
}
