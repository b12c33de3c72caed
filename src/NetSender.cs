/*
 * Sends client messages through NetCore and keeps one-shot response callbacks keyed by a session
 * number. A send with a callback bumps the static session counter, stores the callback under it
 * and passes the session along, while a send without one goes out with no session. GetHandler
 * returns the callback for a session and drops it, so each one is used once.
 */
using System;
using System.Collections.Generic;
using Sproto;

public class NetSender {

    //当前session
    private static Int64 session;

    //服务器消息返回的回调字典
    private static Dictionary<Int64, RpcRspHandler> rpcRspHandlerDict;

    public static void Init()
    {
        rpcRspHandlerDict = new Dictionary<long, RpcRspHandler>();
    }

    public static void Send<T>(Sproto.SprotoTypeBase rpcReq = null, RpcRspHandler rpcRspHandler = null)
    {
        if (rpcRspHandler != null)
        {
            session++;
            AddHandler(session, rpcRspHandler);
            NetCore.Send<T>(rpcReq, session);
            return;
        }

        NetCore.Send<T>(rpcReq);
    }

    private static void AddHandler(Int64 session, RpcRspHandler rpcRspHandler)
    {
        rpcRspHandlerDict.Add(session, rpcRspHandler);
    }

    private static void RemoveHandler(Int64 session)
    {
        if (rpcRspHandlerDict.ContainsKey(session))
        {
            rpcRspHandlerDict.Remove(session);
        }
    }

    public static RpcRspHandler GetHandler(Int64 session)
    {
        RpcRspHandler rpcRspHandler;
        rpcRspHandlerDict.TryGetValue(session, out rpcRspHandler);
        RemoveHandler(session);
        return rpcRspHandler;
    }
}
