/*
 * Declares one call that sends an OrdersParam and returns the raw RestResponse.
 */
using Clients.MineTra.Models.Params;
using RestSharp;

namespace Clients.MineTra.Interfaces
{
    public interface IOrdersClient
    {
        RestResponse SendOrders(OrdersParam orders);
    }
}
