// Stand-in game server: its web part, on the same port (plain HTTP/1.1, one request a connection): the game's feature
// switches (GMServlet?cmd=functional_switch, from the seed's switches) and its stats posts (TslogServlet, logged).
using System;
using System.IO;
using System.Net;
using System.Text;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public partial class Server
    {
        private void ServeWeb(Stream stream)
        {
            StringBuilder head = new StringBuilder();
            while (!head.ToString().EndsWith("\r\n\r\n"))
            {
                int b = stream.ReadByte();
                if (b < 0) return;
                head.Append((char)b);
            }
            string[] lines = head.ToString().Split("\r\n");
            string target = lines[0].Split(' ')[1];
            int length = 0;
            foreach (string line in lines)
                if (line.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase)) length = int.Parse(line.Substring(15).Trim());
            byte[] body = new byte[length];
            if (!ReadFull(stream, body)) return;
            string answer = WebAnswer(target, Encoding.UTF8.GetString(body));
            byte[] data = Encoding.UTF8.GetBytes(answer ?? "");
            byte[] status = Encoding.ASCII.GetBytes("HTTP/1.1 " + (answer == null ? "404 Not Found" : "200 OK") + "\r\nContent-Type: application/json"
                + "\r\nContent-Length: " + data.Length + "\r\nConnection: close\r\n\r\n");
            stream.Write(status, 0, status.Length);
            stream.Write(data, 0, data.Length);
        }

        private string WebAnswer(string target, string form)
        {
            Write("web " + target);
            if (target.Contains("/GMServlet?") && target.Contains("cmd=functional_switch"))
                return new JObject { ["error_code"] = 0, ["functional_switch"] = seed.Switches }.ToString(Newtonsoft.Json.Formatting.None);
            if (target.EndsWith("/TslogServlet"))
            {
                Write("stats " + WebUtility.UrlDecode(form));
                return "{\"error_code\":0}";
            }
            return null;
        }
    }
}
