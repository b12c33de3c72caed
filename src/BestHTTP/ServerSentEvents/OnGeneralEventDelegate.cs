/*
 * Plain event-source callback carrying no data but the source.
 */
namespace BestHTTP.ServerSentEvents
{
	public delegate void OnGeneralEventDelegate(EventSource eventSource);
}
