/*
 * SignalR protocol versions 2.0 to 2.2, stored as bytes.
 */
namespace BestHTTP.SignalR
{
	public enum ProtocolVersions : byte
	{
		Protocol_2_0 = 0,
		Protocol_2_1 = 1,
		Protocol_2_2 = 2
	}
}
