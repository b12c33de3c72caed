/*
 * Callback given a hub, method name and variable argument list.
 */
using BestHTTP.SignalR.Hubs;

namespace BestHTTP.SignalR.Hubs
{
	public delegate void OnMethodCallDelegate(Hub hub, string method, params object[] args);
}
