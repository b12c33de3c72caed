// LuaFramework network manager, rewritten for this game: one TCP connection to AppConst.SocketAddress:SocketPort.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace LuaFramework
{
    // Wire, both directions: frame = 2-byte big-endian payload length (InitNet's header size), then the payload.
    // The first frame after connecting is the key packet: the DES key (8 ASCII chars) RSA-encrypted with PKCS#1 v1.5
    // padding, 256 bytes, not DES-encrypted. After SetDesEncryptFun every payload in BOTH directions is DES-CBC
    // (key = IV = the 8 key bytes, PKCS7 padding) of the 0-packed sproto message; before it, and after
    // ClearEncryptFun, payloads go plain.
    public class NetworkManager : MonoBehaviour
    {
        private readonly Queue<KeyValuePair<int, byte[]>> received = new Queue<KeyValuePair<int, byte[]>>();
        private Func<byte[], byte[]> encrypt;
        private Func<byte[], byte[]> decrypt;

        public SocketClient Socket { get; private set; }

        public void InitNet(int headerSize)
        {
            Close();
            Socket = new SocketClient(headerSize, Enqueue);
        }

        private void Enqueue(int evt, byte[] data)
        {
            lock (received) received.Enqueue(new KeyValuePair<int, byte[]>(evt, data));
        }

        // Connects at once, so what is sent right after goes out on the new connection.
        public void SendConnect()
        {
            try
            {
                Socket.Connect(AppConst.SocketAddress, AppConst.SocketPort);
                Enqueue(Protocal.Connect, null);
            }
            catch (Exception e)
            {
                Debug.LogWarning("NetworkManager: connect to " + AppConst.SocketAddress + ":" + AppConst.SocketPort + " failed: " + e.Message);
                Enqueue(Protocal.Exception, null);
            }
        }

        public bool IsConnected()
        {
            return Socket != null && Socket.Connected;
        }

        // Closing on purpose raises no event; what was received and not yet dispatched is dropped.
        public void Close()
        {
            if (Socket != null) Socket.Close();
            lock (received) received.Clear();
        }

        public void ClearEncryptFun()
        {
            encrypt = null;
            decrypt = null;
        }

        public void SetDesEncryptFun()
        {
            encrypt = UEncrypt.DesEncrypt;
            decrypt = UEncrypt.DesDecrypt;
        }

        public void SendBufferMessageSync(ByteBuffer buffer)
        {
            SendBytes(buffer.ToBytes());
        }

        public void SendBytes(byte[] payload)
        {
            if (!IsConnected())
            {
                Debug.LogWarning("NetworkManager: not connected, message dropped");
                return;
            }
            Socket.Send(encrypt == null ? payload : encrypt(payload));
        }

        // Socket events go to "DispatchMessage" (SocketCommand), messages to NetCore, on the main thread.
        private void Update()
        {
            while (true)
            {
                KeyValuePair<int, byte[]> item;
                lock (received)
                {
                    if (received.Count == 0) return;
                    item = received.Dequeue();
                }
                if (item.Key == Protocal.Message)
                    NetCore.Dispatch(decrypt == null ? item.Value : decrypt(item.Value));
                else
                    AppFacade.Instance.SendMessageCommand("DispatchMessage", new KeyValuePair<int, ByteBuffer>(item.Key, new ByteBuffer()));
            }
        }

        private void OnDestroy()
        {
            Close();
        }
    }
}
