/*
 * Hub message exposing only its unsigned 64-bit invocation ID.
 */
namespace BestHTTP.SignalR.Messages
{
	public interface IHubMessage
	{
		ulong InvocationId { get; }

	}
}
