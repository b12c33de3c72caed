/// <summary>
/// Whether sending a message requires a listener to exist.
/// </summary>
public enum MessengerMode
{
	DONT_REQUIRE_LISTENER = 0,
	REQUIRE_LISTENER = 1
}
