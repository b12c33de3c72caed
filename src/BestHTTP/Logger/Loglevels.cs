/*
 * Log levels ordered by rising severity, with None last at 5.
 */
namespace BestHTTP.Logger
{
	public enum Loglevels
	{
		All = 0,
		Information = 1,
		Warning = 2,
		Error = 3,
		Exception = 4,
		None = 5
	}
}
