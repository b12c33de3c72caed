/*
 * Server message with a type that parses itself from data.
 */
using BestHTTP.SignalR.Messages;

namespace BestHTTP.SignalR.Messages
{
	public interface IServerMessage
	{
		MessageTypes Type { get; }

		void Parse(object data);
	}
}
