/// <summary>
/// Command that runs its action for a given message.
/// </summary>
public interface ICommand
{
	void Execute(IMessage message);
}
