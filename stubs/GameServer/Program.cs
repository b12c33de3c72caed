// Stand-in game server, console entry: GameServer <port> [seed.json]; serves on 127.0.0.1 until killed.
using System;
using System.IO;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port;
            if (args.Length < 1 || !int.TryParse(args[0], out port))
            {
                Console.Error.WriteLine("usage: GameServer <port> [seed.json]");
                return 2;
            }
            string seed = args.Length > 1 ? args[1] : Path.Combine(AppContext.BaseDirectory, "seed.json");
            Server server = new Server(seed) { Log = Console.Out };
            server.Start(port);
            Console.WriteLine("[GameServer] listening on 127.0.0.1:" + server.Port + ", " + server.Accounts.Count + " seeded accounts");
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
