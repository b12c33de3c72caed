/*
 * Reports upload progress as uploaded bytes against total, both long.
 */
namespace BestHTTP
{
	public delegate void OnUploadProgressDelegate(HTTPRequest originalRequest, long uploaded, long uploadLength);
}
