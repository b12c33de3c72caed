/*
 * Kinds of SignalR HTTP request, from Negotiate through Ping.
 */
namespace BestHTTP.SignalR
{
	public enum RequestTypes
	{
		Negotiate = 0,
		Connect = 1,
		Start = 2,
		Poll = 3,
		Send = 4,
		Reconnect = 5,
		Abort = 6,
		Ping = 7
	}
}
