/*
 * Receives connection data that is not a hub message.
 */
namespace BestHTTP.SignalR
{
	public delegate void OnNonHubMessageDelegate(Connection connection, object data);
}
