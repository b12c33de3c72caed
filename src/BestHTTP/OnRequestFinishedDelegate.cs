/*
 * Called when a request finishes, with the request and its response.
 */
namespace BestHTTP
{
	public delegate void OnRequestFinishedDelegate(HTTPRequest originalRequest, HTTPResponse response);
}
