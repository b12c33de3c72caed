/// <summary>
/// Base handler interface requiring a data exchange method.
/// </summary>
public interface IHandlerBase
{
	void DoDataExchange();
}
