/*
 * Callback given a hub and the method call message it received.
 */
using BestHTTP.SignalR.Hubs;
using BestHTTP.SignalR.Messages;

namespace BestHTTP.SignalR.Hubs
{
	public delegate void OnMethodCallCallbackDelegate(Hub hub, MethodCallMessage methodCall);
}
