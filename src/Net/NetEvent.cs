using LuaFramework;

// Socket events NetworkManager raises through "DispatchMessage"; the numbers are the framework's Protocal codes.
public enum NetEvent
{
    ConnectSuccess = Protocal.Connect,
    ConnectError = Protocal.Exception,
    ConnectClose = Protocal.Disconnect,
}
