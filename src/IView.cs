/// <summary>
/// View that receives messages through a single handler method.
/// </summary>
public interface IView
{
	void OnMessage(IMessage message);
}
