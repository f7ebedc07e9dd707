// Пример: клиенты Clients.MineTra так, как их вызывает плагин iiko.Front.
// Запуск: dotnet run --project examples/Clients.MineTra.Example -- <адрес сервера> <токен>
using System;
using System.Collections.Generic;
using System.Linq;
using Clients.MineTra.Clients;
using Clients.MineTra.Models;
using Clients.MineTra.Models.Order;
using Clients.MineTra.Models.Params;
using Newtonsoft.Json;
using Resto.Front.Api.Data.Assortment;
using Resto.Front.Api.Data.Brd;
using Resto.Front.Api.Data.Orders;
using Resto.Front.Api.Data.Organization;
using RestSharp;
using Serilog;

// The server address is required and the token is optional, so one argument is enough to run.
if (args.Length < 1)
{
    Console.WriteLine("usage: Clients.MineTra.Example <server> [token]");
    // A nonzero exit code signals wrong usage, and 0 at the end means every call ran.
    return 1;
}

// With no second argument the token is left as an empty string.
var config = new MineTraConfig { Server = args[0], Token = args.Length > 1 ? args[1] : "" };
var logger = new LoggerConfiguration().WriteTo.Console().CreateLogger();

// Меню и заказы, какими их передаёт плагину iiko.Front
var soups = new ProductCategory { Name = "Супы" };
var pizza = new ProductCategory { Name = "Пицца" };
var borscht = new Product { Number = "101", Name = "Борщ", Category = soups };
var margherita = new Product { Number = "201", Name = "Маргарита", Category = pizza };
// Bread shares the soups category, so three items are sent under only two categories.
var bread = new Product { Number = "102", Name = "Хлеб", Category = soups };
// This hall order holds a product item, a compound item and a service item, so each kind of root
// item passes through the order conversion.
var hall = new Order
{
    Number = 1,
    Revision = 1,
    Status = OrderStatus.New,
    OrderType = new OrderType { OrderServiceType = OrderServiceTypes.Common },
    Items = new IOrderRootItem[]
    {
        new OrderProductItem { Product = borscht, Amount = 2, Status = OrderItemStatus.CookingStarted, CookingStartTime = DateTime.Now, CookingTime = TimeSpan.FromMinutes(10) },
        new OrderCompoundItem { PrimaryComponent = new OrderCompoundItemComponent { Product = margherita }, Amount = 1 },
        new OrderServiceItem()
    }
};
// The delivery order adds the fields only deliveries carry: address, delivery id, expected time
// and duration.
var delivery = new DeliveryOrder
{
    Number = 2,
    Revision = 1,
    OrderType = new OrderType { OrderServiceType = OrderServiceTypes.DeliveryByCourier },
    CreateTime = DateTime.Now,
    DeliveryId = Guid.NewGuid(),
    ExpectedDeliverTime = DateTime.Now.AddHours(1),
    Duration = TimeSpan.FromMinutes(15),
    Address = new Address { Street = new Street { Name = "Тверская", City = new City { Name = "Москва" } }, House = "1", Entrance = "2" },
    Items = new IOrderRootItem[] { new OrderProductItem { Product = bread, Amount = 3 } }
};

var nomenclature = new NomenclatureClient(config, logger);
// Each send builds its parameter with a fresh Guid.NewGuid().
Print("SendCategories", nomenclature.SendCategories(new CategoriesParam(new List<Category> { new Category(soups), new Category(pizza) }, Guid.NewGuid())));
Print("SendItems", nomenclature.SendItems(new ItemsParam(new[] { borscht, margherita, bread }.Select(product => new Item(product)).ToList(), Guid.NewGuid())));
// Both orders go through OrderSummary.FromIikoOrder before being sent in one call.
Print("SendOrders", new OrdersClient(config, logger).SendOrders(new OrdersParam(new IOrder[] { hall, delivery }.Select(OrderSummary.FromIikoOrder).ToList(), Guid.NewGuid())));

var control = new ControlClient(config, logger);
Print("Pause", control.Pause(15));
// GetStatus runs right after Pause and again after Boost, so each printout follows one change of
// state.
Print("GetStatus", control.GetStatus());
Print("Resume", control.Resume());
// The arguments are 30 and 0.8, passed as they stand.
Print("Boost", control.Boost(30, 0.8f));
Print("GetStatus", control.GetStatus());
Print("UnBoost", control.UnBoost());
// SendPing returns no response, so only a fixed line is printed for it.
new PingClient(config, logger).SendPing();
Console.WriteLine("SendPing: sent (failed attempts are in the log)");
Print("GetSettings", new SettingsClient(config, logger).GetSettings());
// The server address is passed to CheckConnection again, even though the client was built from the
// same config.
Print("CheckConnection", control.CheckConnection(config.Server));
return 0;

// Имя вызова, код ответа, содержимое или ошибка и, если есть, прочитанные данные
static void Print(string name, RestResponse response)
{
    // ErrorMessage is shown in place of Content whenever it is set, and the status prints both as
    // a number and a name, such as "200 OK".
    Console.WriteLine($"{name}: {(int)response.StatusCode} {response.StatusCode} {response.ErrorMessage ?? response.Content}");
    // Print takes the base RestResponse, so reflection reads Data from typed responses, and a
    // missing or null Data prints nothing more.
    if (response.GetType().GetProperty("Data")?.GetValue(response) is object data)
    {
        Console.WriteLine($"  read: {JsonConvert.SerializeObject(data)}");
    }
}
