// LuaFramework socket client, rewritten for this game: TCP frames of a big-endian length header and the payload.
using System;
using System.IO;
using System.Net.Sockets;
using System.Threading;

namespace LuaFramework
{
    // A background thread reads frames and reports each payload (Protocal.Message), and the end of the
    // connection (Protocal.Disconnect or Protocal.Exception), through onEvent. Closing on purpose reports nothing.
    public class SocketClient
    {
        private readonly int headerSize;
        private readonly Action<int, byte[]> onEvent;
        private volatile TcpClient client;

        public SocketClient(int headerSize, Action<int, byte[]> onEvent)
        {
            this.headerSize = headerSize;
            this.onEvent = onEvent;
        }

        public bool Connected
        {
            get { TcpClient c = client; return c != null && c.Connected; }
        }

        // Blocks until connected; throws if the connection cannot be made.
        public void Connect(string host, int port)
        {
            Close();
            TcpClient c = new TcpClient();
            c.NoDelay = true;
            try
            {
                c.Connect(host, port);
            }
            catch
            {
                c.Close();
                throw;
            }
            client = c;
            Thread reader = new Thread(() => Receive(c));
            reader.IsBackground = true;
            reader.Start();
        }

        public void Send(byte[] payload)
        {
            if ((long)payload.Length >> (8 * headerSize) != 0) throw new ArgumentException("frame too long: " + payload.Length);
            byte[] frame = new byte[headerSize + payload.Length];
            for (int i = 0; i < headerSize; i++) frame[i] = (byte)(payload.Length >> (8 * (headerSize - 1 - i)));
            Buffer.BlockCopy(payload, 0, frame, headerSize, payload.Length);
            TcpClient c = client;
            try
            {
                c.GetStream().Write(frame, 0, frame.Length);
            }
            catch (Exception)
            {
                if (Interlocked.CompareExchange(ref client, null, c) != c) return;
                c.Close();
                onEvent(Protocal.Exception, null);
            }
        }

        public void Close()
        {
            TcpClient c = Interlocked.Exchange(ref client, null);
            if (c != null) c.Close();
        }

        private void Receive(TcpClient c)
        {
            int evt = Protocal.Disconnect;
            try
            {
                Stream stream = c.GetStream();
                byte[] header = new byte[headerSize];
                while (ReadFull(stream, header))
                {
                    int length = 0;
                    foreach (byte b in header) length = (length << 8) | b;
                    byte[] payload = new byte[length];
                    if (!ReadFull(stream, payload)) break;
                    onEvent(Protocal.Message, payload);
                }
            }
            catch (Exception)
            {
                evt = Protocal.Exception;
            }
            if (Interlocked.CompareExchange(ref client, null, c) == c)
            {
                c.Close();
                onEvent(evt, null);
            }
        }

        // False when the stream ends before the buffer is full.
        private static bool ReadFull(Stream stream, byte[] buffer)
        {
            for (int got = 0; got < buffer.Length;)
            {
                int n = stream.Read(buffer, got, buffer.Length - got);
                if (n <= 0) return false;
                got += n;
            }
            return true;
        }
    }
}
