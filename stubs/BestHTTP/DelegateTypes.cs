// Stand-in for the BestHTTP types that src/BestHTTP's delegates and interfaces name: declarations only (no SignalR/SSE here).
namespace BestHTTP
{
	public abstract class ConnectionBase { }
}

namespace BestHTTP.ServerSentEvents
{
	public class EventSource { }
}

namespace BestHTTP.SignalR
{
	public class Connection { }
}

namespace BestHTTP.SignalR.Authentication
{
	public interface IAuthenticationProvider { }
}

namespace BestHTTP.SignalR.Hubs
{
	public class Hub { }
}

namespace BestHTTP.SignalR.Messages
{
	public class ClientMessage { }
	public class MethodCallMessage { }
	public class ResultMessage { }
	public class FailureMessage { }
	public class ProgressMessage { }
}

namespace BestHTTP.SignalR.Transports
{
	public abstract class TransportBase { }
	public enum TransportStates { }
}
