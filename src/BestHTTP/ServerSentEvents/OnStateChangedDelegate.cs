/*
 * Reports an event source moving from one state to another.
 */
namespace BestHTTP.ServerSentEvents
{
	public delegate void OnStateChangedDelegate(EventSource eventSource, States oldState, States newState);
}
