/// <summary>
/// Popup handler notified on entering with a parameter and on leaving.
/// </summary>
public interface IPopupWnd : IHandlerBase
{
	void OnEnterPopup(object param);

	void OnLeavePopup();
}
