/*
 * Declares one call whose RestResponse carries the reply deserialized as SettingsData.
 */
using Clients.MineTra.Models.Response;
using RestSharp;

namespace Clients.MineTra.Interfaces
{
    public interface ISettingsClient
    {
        RestResponse<SettingsData> GetSettings();
    }
}
