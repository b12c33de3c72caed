/// <summary>
/// 命令-控制器(一般定义 类似 StartUp-Command)
/// </summary>
public class ControllerCommand : ICommand
{
    /// <summary>
    /// Base for commands. Subclasses override this, and one that does not override it does nothing.
    /// </summary>
    public virtual void Execute(IMessage message)
    {
    }
}
