/*
 * Reports a connection moving from one state to another.
 */
namespace BestHTTP.SignalR
{
	public delegate void OnStateChanged(Connection connection, ConnectionStates oldState, ConnectionStates newState);
}
