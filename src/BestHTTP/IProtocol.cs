/*
 * Protocol handler reporting closed state and processing its pending events.
 */
namespace BestHTTP
{
	public interface IProtocol
	{
		bool IsClosed { get; }

		void HandleEvents();
	}
}
