/*
 * Called when an authentication provider fails, with the reason string.
 */
using BestHTTP.SignalR.Authentication;

namespace BestHTTP.SignalR.Authentication
{
	public delegate void OnAuthenticationFailedDelegate(IAuthenticationProvider provider, string reason);
}
