/*
 * Delivers a hub call result alongside the original client message.
 */
using BestHTTP.SignalR.Hubs;
using BestHTTP.SignalR.Messages;

namespace BestHTTP.SignalR.Hubs
{
	public delegate void OnMethodResultDelegate(Hub hub, ClientMessage originalMessage, ResultMessage result);
}
