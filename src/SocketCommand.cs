/*
 * Command that unpacks a message body holding a KeyValuePair of an int and a ByteBuffer and passes
 * both parts to NetWork's OnSocket; a null body is ignored.
 */
using UnityEngine;
using System.Collections.Generic;
using LuaFramework;


/// <summary>
/// 接收到数据的处理
/// </summary>
public class SocketCommand : ControllerCommand
{
    public override void Execute(IMessage message)
    {
        object obj = message.Body;
        if (obj == null)
        {
            return; 
        }

        KeyValuePair<int, ByteBuffer> buffer = (KeyValuePair<int, ByteBuffer>)obj;

        Singleton<NetWork>.Instance.OnSocket(buffer.Key, buffer.Value);
    }
}
