/*
 * Handles an RPC response object and returns nothing.
 */
using Sproto;

public delegate void RpcRspHandler(SprotoTypeBase rpcRsp);
