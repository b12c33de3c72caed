/*
 * Handles an incoming RPC request and returns a response object.
 */
using Sproto;

public delegate SprotoTypeBase RpcReqHandler(SprotoTypeBase rpcReq);
