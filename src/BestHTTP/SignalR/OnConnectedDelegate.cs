/*
 * Callback invoked with the connection once it has connected.
 */
namespace BestHTTP.SignalR
{
	public delegate void OnConnectedDelegate(Connection connection);
}
