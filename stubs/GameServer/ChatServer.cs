// Stand-in for the chat server: frames u16 length | u16 protocol | body (ChatParser), answers
// connect, ping and the channel requests, and relays chat to the sender's channel.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;

namespace GameServerStandIn
{
    using POLNet;

    public class ChatServer
    {
        /// <summary>
        /// One client; normal chat goes to the sessions of the same channel and language, guild
        /// chat to those of the same guild.
        /// </summary>
        class Session
        {
            public NetworkStream stream;
            public ulong uid;
            public ulong ncid;
            public string nclang;
            public ulong gcid;
        }

        TcpListener _listener;
        readonly List<Session> _sessions = new List<Session>();

        public string Address { get; private set; }

        public void Start(int port)
        {
            _listener = new TcpListener(IPAddress.Loopback, port);
            _listener.Start();
            Address = "127.0.0.1:" + ((IPEndPoint)_listener.LocalEndpoint).Port;
            Task.Run(AcceptLoop);
        }

        public void Stop()
        {
            _listener.Stop();
            lock (_sessions)
            {
                foreach (Session session in _sessions)
                    session.stream.Close();
                _sessions.Clear();
            }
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
            Session session = new Session();
            session.stream = client.GetStream();
            lock (_sessions)
                _sessions.Add(session);

            try
            {
                byte[] header = new byte[ChatPacket.HeaderSize];
                while (true)
                {
                    session.stream.ReadExactly(header, 0, header.Length);
                    int size = BitConverter.ToUInt16(header, 0);
                    ushort protocol = BitConverter.ToUInt16(header, ChatPacket.OffsetProtocol);
                    byte[] body = new byte[size - ChatPacket.HeaderSize];
                    session.stream.ReadExactly(body, 0, body.Length);

                    lock (_sessions)
                        Handle(session, new ChatPacket(protocol, body, 0, body.Length));
                }
            }
            catch (Exception)
            {
                // closed
            }
            finally
            {
                lock (_sessions)
                    _sessions.Remove(session);
                client.Close();
            }
        }

        void Handle(Session session, ChatPacket packet)
        {
            switch ((ChatProtocol)packet.protocol)
            {
                case ChatProtocol.C2M_Ping:
                    Send(session, new M2C_Ping());
                    break;
                case ChatProtocol.C2M_Connect:
                    {
                        var req = ChatParser.ParsePacket<C2M_Connect>(packet);
                        session.uid = req.uid;
                        session.ncid = req.ncid != 0 ? req.ncid : ChatConst.CHAT_CHANNEL_DEFAULT;
                        session.nclang = req.nclang;
                        session.gcid = req.gcid;
                        Send(session, new M2C_Connect { ncid = session.ncid, nclang = session.nclang, gcid = session.gcid });
                    }
                    break;
                case ChatProtocol.C2M_ChannelMove:
                    {
                        var req = ChatParser.ParsePacket<C2M_ChannelMove>(packet);
                        session.ncid = req.cid;
                        session.nclang = req.nclang;
                        Send(session, new M2C_ChannelMove { cid = session.ncid, nclang = session.nclang });
                    }
                    break;
                case ChatProtocol.C2M_ChannelJoin:
                    {
                        var req = ChatParser.ParsePacket<C2M_ChannelJoin>(packet);
                        if (req.type == 1)
                            session.gcid = req.cid;
                        Send(session, new M2C_ChannelJoin { type = req.type, cid = req.cid });
                    }
                    break;
                case ChatProtocol.C2M_ChannelLeave:
                    {
                        var req = ChatParser.ParsePacket<C2M_ChannelLeave>(packet);
                        if (req.type == 1)
                            session.gcid = 0;
                        Send(session, new M2C_ChannelLeave { type = req.type });
                    }
                    break;
                case ChatProtocol.C2M_Chat:
                    {
                        var req = ChatParser.ParsePacket<C2M_Chat>(packet);
                        if (IsConnected(session, packet.protocol))
                            Relay(session, req.type, req.body, null, true);
                    }
                    break;
                case ChatProtocol.C2M_ChatTo:
                    {
                        var req = ChatParser.ParsePacket<C2M_ChatTo>(packet);
                        if (IsConnected(session, packet.protocol))
                            Relay(session, req.type, req.body, req.uids, req.isBroadcast);
                    }
                    break;
            }
        }

        /// <summary>
        /// Chat before C2M_Connect is answered with ChatError.Login.
        /// </summary>
        bool IsConnected(Session session, int protocol)
        {
            if (session.uid != 0)
                return true;
            Send(session, new M2C_Error { error = (int)ChatError.Login, errorProtocol = protocol });
            return false;
        }

        void Relay(Session from, int type, byte[] body, List<ulong> uids, bool isBroadcast)
        {
            bool isGuild = type >= (int)ChatMsgType.GuildChat && type < (int)ChatMsgType.ChatBlock;
            M2C_Chat chat = new M2C_Chat { uid = from.uid, type = type, body = body };

            foreach (Session to in _sessions)
            {
                bool inChannel = isGuild
                    ? from.gcid != 0 && to.gcid == from.gcid
                    : to.ncid == from.ncid && to.nclang == from.nclang;
                if ((isBroadcast && inChannel) || (uids != null && uids.Contains(to.uid)))
                    Send(to, chat);
            }
        }

        static void Send(Session session, ChatPacketBase packet)
        {
            ArraySegment<byte> frame = ChatParser.BuildPacket(packet);
            try
            {
                session.stream.Write(frame.Array, frame.Offset, frame.Count);
            }
            catch (IOException)
            {
            }
        }
    }
}
