/*
 * Lets callers adjust an HTTP request before sending, given its type.
 */
namespace BestHTTP.SignalR
{
	public delegate void OnPrepareRequestDelegate(Connection connection, HTTPRequest req, RequestTypes type);
}
