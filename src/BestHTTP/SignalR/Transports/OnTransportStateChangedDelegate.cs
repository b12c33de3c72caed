/*
 * Reports a transport moving from one state to another.
 */
using BestHTTP.SignalR.Transports;

namespace BestHTTP.SignalR.Transports
{
	public delegate void OnTransportStateChangedDelegate(TransportBase transport, TransportStates oldState, TransportStates newState);
}
