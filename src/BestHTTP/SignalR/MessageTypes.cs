/*
 * SignalR message kinds, from keep-alive through progress, numbered zero to six.
 */
namespace BestHTTP.SignalR
{
	public enum MessageTypes
	{
		KeepAlive = 0,
		Data = 1,
		Multiple = 2,
		Result = 3,
		Failure = 4,
		MethodCall = 5,
		Progress = 6
	}
}
