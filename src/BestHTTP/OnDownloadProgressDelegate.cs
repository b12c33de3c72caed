/*
 * Reports download progress as downloaded count against total length, both int.
 */
namespace BestHTTP
{
	public delegate void OnDownloadProgressDelegate(HTTPRequest originalRequest, int downloaded, int downloadLength);
}
