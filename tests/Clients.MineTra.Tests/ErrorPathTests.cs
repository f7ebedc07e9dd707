/*
 * Drives the clients into their failure paths: tokens they treat as unconfigured, a token the stub
 * refuses, a port nothing listens on, and a listener that never answers. xUnit gives this class
 * its own ServerFixture, so its server state only sees calls made here. None of these calls is
 * accepted, so that state stays at its initial values.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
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
    /// Ошибки, на которых держатся задачи: ненастроенный или чужой токен, недоступный и молчащий сервер
    /// </summary>
    public class ErrorPathTests : IClassFixture<ServerFixture>
    {
        private readonly ServerFixture _server;

        public ErrorPathTests(ServerFixture server)
        {
            _server = server;
        }

        private static OrdersParam OneOrder()
        {
            var order = ConversionTests.HallOrder(OrderStatus.New, new OrderServiceItem());
            return new OrdersParam(new List<OrderSummary> { OrderSummary.FromIikoOrder(order) }, Guid.NewGuid());
        }

        [Theory]
        [InlineData("")]
        [InlineData("00000000-0000-0000-0000-000000000000")]
        public void UnconfiguredTokenSendsNothing(string token)
        {
            var config = _server.Config(token);
            var nomenclature = new NomenclatureClient(config, Logger.None);

            // Each send returns an error message beginning "Плагин не настроен" instead of making
            // a request; SendPing returns nothing, so the empty server state checked below is what
            // shows nothing went out.
            Assert.StartsWith("Плагин не настроен", new OrdersClient(config, Logger.None).SendOrders(OneOrder()).ErrorMessage);
            Assert.StartsWith("Плагин не настроен", nomenclature.SendCategories(new CategoriesParam(new List<Category>(), Guid.NewGuid())).ErrorMessage);
            Assert.StartsWith("Плагин не настроен", nomenclature.SendItems(new ItemsParam(new List<Item>(), Guid.NewGuid())).ErrorMessage);
            new PingClient(config, Logger.None).SendPing();

            Assert.Empty(_server.State.Orders);
            Assert.Null(_server.State.Categories);
            Assert.Null(_server.State.Items);
            Assert.Null(_server.State.LastPing);
        }

        [Fact]
        public void WrongTokenIsRefused()
        {
            var config = _server.Config("wrong-token");

            // The stub's middleware answers 401 before routing, so the pause handler never runs
            // and PausedFor stays 0.
            Assert.Equal(HttpStatusCode.Unauthorized, new ControlClient(config, Logger.None).Pause(5).StatusCode);
            Assert.Equal(HttpStatusCode.Unauthorized, new OrdersClient(config, Logger.None).SendOrders(OneOrder()).StatusCode);
            Assert.Equal(HttpStatusCode.Unauthorized, new SettingsClient(config, Logger.None).GetSettings().StatusCode);
            Assert.Equal(0, _server.State.PausedFor);
        }

        [Fact]
        public void ServerNotListeningComesBackAsErrorMessage()
        {
            // Port 0 lets the OS choose a free port; the listener is stopped right after its
            // address is taken, so connections to it are refused.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var config = new MineTraConfig { Server = "http://" + listener.LocalEndpoint, Token = ServerFixture.Token };
            listener.Stop();

            // A refused connection comes back as a response with ErrorMessage set, not as an
            // exception.
            Assert.NotNull(new ControlClient(config, Logger.None).GetStatus().ErrorMessage);
            Assert.NotNull(new OrdersClient(config, Logger.None).SendOrders(OneOrder()).ErrorMessage);
        }

        [Fact]
        public void SilentServerMakesSendOrdersTimeOut()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            // The listener stays open but never accepts or answers, so the request waits out the
            // client's timeout and SendOrders throws TimeoutException.
            listener.Start();
            try
            {
                var config = new MineTraConfig { Server = "http://" + listener.LocalEndpoint, Token = ServerFixture.Token };

                Assert.Throws<TimeoutException>(() => new OrdersClient(config, Logger.None).SendOrders(OneOrder()));
            }
            finally
            {
                // The listener is stopped in finally so the port is released even when the
                // assertion fails.
                listener.Stop();
            }
        }
    }
}
