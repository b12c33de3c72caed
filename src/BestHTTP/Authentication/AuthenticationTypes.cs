/*
 * Authentication schemes: Unknown, Basic or Digest, numbered from zero.
 */
namespace BestHTTP.Authentication
{
	public enum AuthenticationTypes
	{
		Unknown = 0,
		Basic = 1,
		Digest = 2
	}
}
