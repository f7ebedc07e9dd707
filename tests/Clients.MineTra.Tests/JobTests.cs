/*
 * Runs each client operation against the stub server from ServerFixture and checks the effect
 * through the client's response or the server's in-memory State. The fixture and its state are
 * shared by every test in the class and carry over between them. So each test first sets what it
 * asserts on, as ResumeEndsPause and UnBoostEndsBoost do by pausing or boosting before undoing it.
 * xUnit builds the class anew for each test, so _control is a fresh ControlClient every time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Clients.MineTra.Clients;
using Clients.MineTra.Models;
using Clients.MineTra.Models.Order;
using Clients.MineTra.Models.Params;
using Resto.Front.Api.Data.Orders;
using Serilog.Core;
using Xunit;

namespace Clients.MineTra.Tests
{
    /// <summary>
    /// Каждая задача библиотеки через её клиентов против заглушки сервера
    /// </summary>
    public class JobTests : IClassFixture<ServerFixture>
    {
        private readonly ServerFixture _server;
        private readonly ControlClient _control;

        public JobTests(ServerFixture server)
        {
            _server = server;
            _control = new ControlClient(server.Config(), Logger.None);
        }

        [Fact]
        public void PauseIsShownInStatus()
        {
            Assert.True(_control.Pause(15).IsSuccessful);
            // GetStatus reads back the value the stub stored from the pause body.
            Assert.Equal(15, _control.GetStatus().Data.PausedFor);
        }

        [Fact]
        public void ResumeEndsPause()
        {
            _control.Pause(15);

            Assert.True(_control.Resume().IsSuccessful);
            Assert.Equal(0, _server.State.PausedFor);
        }

        [Fact]
        public void BoostIsShownInStatus()
        {
            Assert.True(_control.Boost(10, 0.9f).IsSuccessful);

            var status = _control.GetStatus().Data;
            Assert.Equal(10, status.BoostedFor);
            Assert.Equal(0.9f, status.BoostRatio);
        }

        [Fact]
        public void UnBoostEndsBoost()
        {
            _control.Boost(10, 0.9f);

            Assert.True(_control.UnBoost().IsSuccessful);
            Assert.Equal(0, _server.State.BoostedFor);
            // Unboost resets the ratio to 1, the stub's starting value, not to 0.
            Assert.Equal(1, _server.State.BoostRatio);
        }

        [Fact]
        public void GetStatusReadsThePoint()
        {
            var response = _control.GetStatus();

            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            // point-1 is the stub's default point id.
            Assert.Equal("point-1", response.Data.Id);
        }

        [Fact]
        public async Task CheckConnectionMovesClientToNewServer()
        {
            // This is a second stub with its own point id, disposed when the test ends.
            await using var second = await ServerFixture.Start("point-2");

            Assert.Equal("point-2", _control.CheckConnection(second.Urls.First()).Data.Id);
            // The later GetStatus, given no address, also reaches point-2, so CheckConnection
            // leaves the client pointed at the new server.
            Assert.Equal("point-2", _control.GetStatus().Data.Id);
        }

        [Fact]
        public void SendOrdersDeliversHallAndDeliveryOrders()
        {
            var hall = ConversionTests.HallOrder(OrderStatus.New,
                new OrderProductItem { Product = ConversionTests.Borscht, Amount = 1 }, new OrderServiceItem());
            var delivery = ConversionTests.NewDeliveryOrder();
            var orders = new List<OrderSummary> { OrderSummary.FromIikoOrder(hall), OrderSummary.FromIikoOrder(delivery) };

            var response = new OrdersClient(_server.Config(), Logger.None).SendOrders(new OrdersParam(orders, Guid.NewGuid()));

            Assert.True(response.IsSuccessful);
            // The stub keys orders by id text; the hall order keeps both its product item and its
            // service item.
            Assert.Equal(2, _server.State.Orders[hall.Id.ToString()]["items"].AsArray().Count);
            Assert.Equal("г. Москва, Тверская 1 2", (string)_server.State.Orders[delivery.Id.ToString()]["delivery_address"]);
        }

        [Fact]
        public void SendCategoriesDeliversMenuCategories()
        {
            var categories = new List<Category> { new Category(ConversionTests.Soups) };

            var response = new NomenclatureClient(_server.Config(), Logger.None).SendCategories(new CategoriesParam(categories, Guid.NewGuid()));

            Assert.True(response.IsSuccessful);
            // Each PUT replaces the stored list, so Single holds while this is the only test in
            // the class sending categories.
            Assert.Equal("Супы", (string)_server.State.Categories.Single()["name"]);
        }

        [Fact]
        public void SendItemsDeliversMenuItems()
        {
            var items = new List<Item> { new Item(ConversionTests.Borscht) };

            var response = new NomenclatureClient(_server.Config(), Logger.None).SendItems(new ItemsParam(items, Guid.NewGuid()));

            Assert.True(response.IsSuccessful);
            Assert.Equal("101", (string)_server.State.Items.Single()["number"]);
        }

        [Fact]
        public void SendPingReachesServer()
        {
            new PingClient(_server.Config(), Logger.None).SendPing();

            Assert.NotNull(_server.State.LastPing);
        }

        [Fact]
        public void GetSettingsReadsServerSettings()
        {
            var settings = new SettingsClient(_server.Config(), Logger.None).GetSettings().Data;

            Assert.Equal("point-1", settings.Id);
            // The stub's update-menu-enabled defaults to true.
            Assert.True(settings.UpdateMenuEnabled);
        }
    }
}
