using System.Collections.Generic;
using LuaFramework;
using Sproto;
using SprotoType;
using UnityEngine;

// Sproto RPC over NetworkManager. A message is Package{type, session} followed by its body, 0-packed as a whole:
// a request carries the C2S tag (and a session when it wants a reply), a server push carries the S2C tag and
// a reply carries only the session of its request.
public static class NetCore
{
    private static readonly SprotoPack pack = new SprotoPack();
    // Tag each pending session was sent with, to pick the response type of its reply.
    private static readonly Dictionary<long, int> sessionTags = new Dictionary<long, int>();

    public static void Send<T>(SprotoTypeBase rpc = null, long? session = null)
    {
        Package package = new Package();
        package.type = C2SProtocol.Instance.Protocol[typeof(T)];
        if (session.HasValue)
        {
            package.session = session.Value;
            sessionTags[session.Value] = (int)package.type;
        }
        SprotoStream stream = new SprotoStream();
        package.encode(stream);
        if (rpc != null) rpc.encode(stream);
        AppFacade.Instance.GetManager<NetworkManager>("NetworkManager").SendBytes(pack.pack(stream.Buffer, stream.Position));
    }

    // Runs on the main thread for each received payload (already decrypted).
    public static void Dispatch(byte[] payload)
    {
        byte[] data = pack.unpack(payload);
        Package package = new Package();
        int offset = package.init(data);
        if (package.HasType)
        {
            int tag = (int)package.type;
            RpcReqHandler handler = NetReceiver.GetHandler(tag);
            SprotoTypeBase request = handler == null ? null : S2CProtocol.Instance.Protocol.GenRequest(tag, data, offset);
            if (request != null) handler(request);
            return;
        }
        int sent;
        if (!package.HasSession || !sessionTags.TryGetValue(package.session, out sent))
        {
            Debug.LogWarning("NetCore: reply for unknown session " + package.session);
            return;
        }
        sessionTags.Remove(package.session);
        RpcRspHandler callback = NetSender.GetHandler(package.session);
        SprotoTypeBase response = callback == null ? null : C2SProtocol.Instance.Protocol.GenResponse(sent, data, offset);
        if (response != null) callback(response);
    }
}
