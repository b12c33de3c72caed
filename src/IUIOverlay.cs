/// <summary>
/// Overlay handler notified on entering with a parameter and on leaving.
/// </summary>
public interface IUIOverlay : IHandlerBase
{
	void OnEnterUIOveray(object param);

	void OnLeaveUIOveray();
}
