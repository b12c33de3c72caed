/*
 * Asked before retrying an event source; returns a bool answer.
 */
namespace BestHTTP.ServerSentEvents
{
	public delegate bool OnRetryDelegate(EventSource eventSource);
}
