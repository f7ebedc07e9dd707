/*
 * Declares a ping call that returns nothing to its caller.
 */
namespace Clients.MineTra.Interfaces
{
    public interface IPingClient
    {
        void SendPing();
    }
}
