/*
 * SignalR connection states, from Initial through Reconnecting to Closed.
 */
namespace BestHTTP.SignalR
{
	public enum ConnectionStates
	{
		Initial = 0,
		Authenticating = 1,
		Negotiating = 2,
		Connecting = 3,
		Connected = 4,
		Reconnecting = 5,
		Closed = 6
	}
}
