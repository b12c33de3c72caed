/*
 * Keeps a static table from protocol tag to the handler for server-initiated requests, so incoming
 * messages can be routed by tag. Init must run before any other call, since every method uses the
 * table it creates. The generic overloads turn a message type into its tag through the S2CProtocol
 * map and then defer to the tag-based versions.
 */
using System.Collections.Generic;
using UnityEngine;

public class NetReceiver {
    //服务器消息接收字典
    private static Dictionary<int, RpcReqHandler> rpcReqHandlerDict;

    private static Sproto.ProtocolFunctionDictionary protocol = S2CProtocol.Instance.Protocol;

    public static void Init()
    {
        rpcReqHandlerDict = new Dictionary<int, RpcReqHandler>();
    }

    public static void AddHandler(int tag, RpcReqHandler rpcReqHandler) {
        // A second handler for the same tag is refused with a warning, and the first one stays
        // registered.
        if(rpcReqHandlerDict.ContainsKey(tag)) {
            UnityEngine.Debug.LogWarning("重复添加 tag : " + tag);
            return;
        }

        rpcReqHandlerDict.Add(tag, rpcReqHandler);
    }

    public static int AddHandler<T>(RpcReqHandler rpcReqHandler)
    {
        int tag = protocol[typeof(T)];
        AddHandler(tag, rpcReqHandler);
        return tag;
    }

    public static void RemoveHandler(int tag) {
        if(rpcReqHandlerDict.ContainsKey(tag)) {
            rpcReqHandlerDict.Remove(tag);
        }
    }

    public static void RemoveAllHandler()
    {
        rpcReqHandlerDict.Clear();
    }

    public static void RemoveHandler<T>()
    {
        RemoveHandler(protocol[typeof(T)]);
    }

    public static RpcReqHandler GetHandler(int tag) {
        RpcReqHandler rpcReqHandler;
        rpcReqHandlerDict.TryGetValue(tag, out rpcReqHandler);
        return rpcReqHandler;
    }

    public static RpcReqHandler GetHandler<T>()
    {
        return GetHandler(protocol[typeof(T)]);
    }
}
