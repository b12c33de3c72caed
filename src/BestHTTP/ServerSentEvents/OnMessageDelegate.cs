/*
 * Message callback receiving an event source and the message.
 */
namespace BestHTTP.ServerSentEvents
{
	public delegate void OnMessageDelegate(EventSource eventSource, Message message);
}
