// Stand-in for the game server (HTTP: POST /proto, GET /versioninfo) and its chat server, on
// 127.0.0.1 only.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace GameServerStandIn
{
    /// <summary>
    /// One plain HTTP/1.0 exchange per connection: the reply always has a Content-Length and the
    /// connection closes after it. Requests without a Host header are fine.
    /// </summary>
    public class Server
    {
        TcpListener _listener;
        ChatServer _chat;

        public Seed seed { get; private set; }

        /// <summary>"http://127.0.0.1:port", the auth server base of config.json.</summary>
        public string BaseUrl { get; private set; }

        /// <summary>"127.0.0.1:port", the chat server of config.json.</summary>
        public string ChatAddress { get { return _chat.Address; } }

        public Server(string seedPath)
        {
            seed = Seed.Load(seedPath);
        }

        /// <summary>
        /// Starts both servers; port 0 takes a free port. Returns BaseUrl.
        /// </summary>
        public string Start(int port = 0, int chatPort = 0)
        {
            ProtoDefine.GameProtocol.ProtocolRegister.Register();

            _listener = new TcpListener(IPAddress.Loopback, port);
            _listener.Start();
            BaseUrl = "http://127.0.0.1:" + ((IPEndPoint)_listener.LocalEndpoint).Port;
            Task.Run(AcceptLoop);

            _chat = new ChatServer();
            _chat.Start(chatPort);
            return BaseUrl;
        }

        public void Stop()
        {
            _listener.Stop();
            _chat.Stop();
        }

        async Task AcceptLoop()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = await _listener.AcceptTcpClientAsync();
                }
                catch (Exception)
                {
                    return; // stopped
                }
                _ = Task.Run(() => Serve(client));
            }
        }

        void Serve(TcpClient client)
        {
            using (client)
            using (NetworkStream stream = client.GetStream())
            {
                try
                {
                    string method, path;
                    byte[] body = ReadRequest(stream, out method, out path);

                    if (method == "POST" && path == "/proto")
                        Reply(stream, 200, "application/octet-stream", ProtoAnswer.Answer(seed, body));
                    else if (method == "POST" && path == LogAnswer.PATH)
                        Reply(stream, 200, "text/plain", LogAnswer.Answer(body));
                    else if (method == "GET" && path.StartsWith("/versioninfo"))
                        Reply(stream, 200, "text/plain", Encoding.UTF8.GetBytes(string.Join("\n", seed.versionInfo)));
                    else
                        Reply(stream, 404, "text/plain", new byte[0]);
                }
                catch (IOException)
                {
                }
            }
        }

        static byte[] ReadRequest(NetworkStream stream, out string method, out string path)
        {
            var header = new StringBuilder();
            while (!header.ToString().EndsWith("\r\n\r\n"))
            {
                int b = stream.ReadByte();
                if (b < 0)
                    throw new IOException("closed in the header");
                header.Append((char)b);
            }

            string[] lines = header.ToString().Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            string[] requestLine = lines[0].Split(' ');
            method = requestLine[0];
            path = requestLine[1];

            int length = 0;
            foreach (string line in lines)
            {
                int colon = line.IndexOf(':');
                if (colon > 0 && line.Substring(0, colon).Trim().Equals("Content-Length", StringComparison.OrdinalIgnoreCase))
                    length = int.Parse(line.Substring(colon + 1).Trim());
            }

            byte[] body = new byte[length];
            stream.ReadExactly(body, 0, length);
            return body;
        }

        static void Reply(NetworkStream stream, int status, string contentType, byte[] body)
        {
            string header = "HTTP/1.0 " + status + (status == 200 ? " OK" : " Not Found") + "\r\n" +
                "Content-Type: " + contentType + "\r\n" +
                "Content-Length: " + body.Length + "\r\n" +
                "Connection: close\r\n\r\n";
            byte[] head = Encoding.ASCII.GetBytes(header);
            stream.Write(head, 0, head.Length);
            stream.Write(body, 0, body.Length);
        }
    }
}
