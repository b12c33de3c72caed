/// <summary>
/// Scene handler notified on entering with a parameter and on leaving.
/// </summary>
public interface IGameScene : IHandlerBase
{
	void OnEnterScene(object param);

	void OnLeaveScene();
}
