// Stand-in game server: TCP on 127.0.0.1, the game's wire (key packet, DES, 0-packed sproto) and one thread per connection.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Threading;
using Sproto;
using SprotoType;

namespace GameServer
{
    public partial class Server
    {
        private class Conn
        {
            public TcpClient Tcp;
            public byte[] Key;
            public Account Account;
        }

        private static readonly SprotoPack Packer = new SprotoPack();
        private readonly Seed seed;
        private readonly string privateKey;
        private readonly List<Conn> conns = new List<Conn>();
        private TcpListener listener;
        private Thread acceptThread;

        // Accounts by openid. Requests are answered under Gate; a test that reads state while clients run locks it too.
        public readonly Dictionary<string, Account> Accounts = new Dictionary<string, Account>();
        public readonly object Gate = new object();
        public TextWriter Log;
        public int Port { get; private set; }

        public Server(string seedPath, string keyPath = null)
        {
            seed = new Seed(seedPath);
            foreach (Account a in seed.Accounts) Accounts[a.OpenId] = a;
            privateKey = File.ReadAllText(keyPath ?? Path.Combine(Path.GetDirectoryName(Path.GetFullPath(seedPath)), "server_private_key.txt"));
        }

        // Port 0 picks a free port; Port tells which.
        public void Start(int port)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            acceptThread = new Thread(AcceptLoop) { IsBackground = true, Name = "GameServer accept" };
            acceptThread.Start();
        }

        public void Stop()
        {
            if (listener == null) return;
            listener.Stop();
            DropAll();
            acceptThread.Join();
            listener = null;
        }

        // Closes every client connection; the server goes on listening.
        public void DropAll()
        {
            lock (conns) foreach (Conn c in conns) c.Tcp.Close();
        }

        private void AcceptLoop()
        {
            while (true)
            {
                TcpClient tcp;
                try { tcp = listener.AcceptTcpClient(); }
                catch (Exception) { return; }
                Conn c = new Conn { Tcp = tcp };
                lock (conns) conns.Add(c);
                new Thread(() => Serve(c)) { IsBackground = true, Name = "GameServer client" }.Start();
            }
        }

        private void Serve(Conn c)
        {
            try
            {
                Stream stream = c.Tcp.GetStream();
                // The web part shares the port: an HTTP request begins with its method's letters, the game's key with a length.
                byte[] first = new byte[1];
                if (c.Tcp.Client.Receive(first, SocketFlags.Peek) == 1 && first[0] >= 'A' && first[0] <= 'Z') { ServeWeb(stream); return; }
                byte[] frame = ReadFrame(stream);
                if (frame == null) return;
                using (RSA rsa = RSA.Create())
                {
                    rsa.FromXmlString(privateKey);
                    c.Key = rsa.Decrypt(frame, RSAEncryptionPadding.Pkcs1);
                }
                while ((frame = ReadFrame(stream)) != null)
                    foreach (byte[] message in Handle(c, UEncrypt.Des(c.Key, frame, false))) Send(c, message);
            }
            catch (Exception e)
            {
                if (!(e is IOException || e is ObjectDisposedException)) Write("connection ended: " + e);
            }
            finally
            {
                lock (conns) conns.Remove(c);
                c.Tcp.Close();
            }
        }

        private static void Send(Conn c, byte[] message)
        {
            byte[] payload = UEncrypt.Des(c.Key, message, true);
            byte[] header = { (byte)(payload.Length >> 8), (byte)payload.Length };
            lock (c)
            {
                c.Tcp.GetStream().Write(header, 0, 2);
                c.Tcp.GetStream().Write(payload, 0, payload.Length);
            }
        }

        // A push of the server's own (T a push of S2CProtocol) to every connection logged in as the account.
        public void Push<T>(string openId, SprotoTypeBase body)
        {
            byte[] message = Push<T>(body);
            lock (conns) foreach (Conn c in conns) if (c.Account != null && c.Account.OpenId == openId) Send(c, message);
        }

        private static byte[] ReadFrame(Stream stream)
        {
            byte[] header = new byte[2];
            if (!ReadFull(stream, header)) return null;
            byte[] payload = new byte[(header[0] << 8) | header[1]];
            return ReadFull(stream, payload) ? payload : null;
        }

        private static bool ReadFull(Stream stream, byte[] buffer)
        {
            for (int got = 0, n; got < buffer.Length; got += n)
                if ((n = stream.Read(buffer, got, buffer.Length - got)) <= 0) return false;
            return true;
        }

        // One request in; the 0-packed messages to send back out: the reply (if a session asked for one), then any pushes.
        private List<byte[]> Handle(Conn c, byte[] payload)
        {
            byte[] data = Packer.unpack(payload);
            Package package = new Package();
            int offset = package.init(data);
            int tag = (int)package.type;
            List<byte[]> outbox = new List<byte[]>();
            lock (Gate)
            {
                SprotoTypeBase request = C2SProtocol.Instance.Protocol.GenRequest(tag, data, offset);
                SprotoTypeBase response = Answer(c, tag, request, outbox);
                if (response != null && package.HasSession) outbox.Insert(0, Message(new Package { session = package.session }, response));
            }
            Write("request " + tag + (package.HasSession ? " session " + package.session : "") + " -> " + outbox.Count + " message(s)");
            return outbox;
        }

        private static byte[] Message(Package package, SprotoTypeBase body)
        {
            SprotoStream stream = new SprotoStream();
            package.encode(stream);
            body.encode(stream);
            return Packer.pack(stream.Buffer, stream.Position);
        }

        private static byte[] Push<T>(SprotoTypeBase body)
        {
            return Message(new Package { type = S2CProtocol.Instance.Protocol[typeof(T)] }, Seed.Complete(body));
        }

        private void Write(string line)
        {
            TextWriter log = Log;
            if (log != null) lock (log) log.WriteLine("[GameServer] " + line);
        }
    }
}
