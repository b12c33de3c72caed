/*
 * Callback receiving an event source and one parsed message.
 */
namespace BestHTTP.ServerSentEvents
{
	public delegate void OnEventDelegate(EventSource eventSource, Message message);
}
