/*
 * On execution, registers SocketCommand on the facade under the command name "DispatchMessage".
 */
using UnityEngine;
using LuaFramework;

public class StartUpCommand : ControllerCommand
{
    public override void Execute(IMessage message)
    {
        AppFacade.Instance.RegisterCommand("DispatchMessage", typeof(SocketCommand));
    }
}
