/*
 * HTTP request methods, stored in a single byte each.
 */
namespace BestHTTP
{
	public enum HTTPMethods : byte
	{
		Get = 0,
		Head = 1,
		Post = 2,
		Put = 3,
		Delete = 4,
		Patch = 5
	}
}
