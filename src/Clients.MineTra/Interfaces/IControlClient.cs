/*
 * Declares the control calls, each returning the raw RestResponse; GetStatus and CheckConnection
 * also deserialize the reply into StatusData.
 */
using Clients.MineTra.Models.Response;
using RestSharp;

namespace Clients.MineTra.Interfaces
{
    public interface IControlClient
    {
        RestResponse Boost(int minutes, float ratio);
        RestResponse Pause(int minutes);
        RestResponse Resume();
        RestResponse UnBoost();
        RestResponse<StatusData> GetStatus();
        RestResponse<StatusData> CheckConnection(string server);
    }
}
