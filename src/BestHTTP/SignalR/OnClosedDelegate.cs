/*
 * Callback invoked with the connection once it has closed.
 */
namespace BestHTTP.SignalR
{
	public delegate void OnClosedDelegate(Connection connection);
}
