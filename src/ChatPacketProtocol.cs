using System.Collections.Generic;
using ProtoNet;

// Chat server messages. A reply carries the protocol id of its request (ChatProtocol).
namespace POLNet
{
	public class C2M_Ping : ChatPacketBase
	{
		public override int GetProtocolId() { return (int)ChatProtocol.C2M_Ping; }

		public override void Serialize(PacketArchive ar) { }
	}

	public class M2C_Ping : ChatPacketBase
	{
		public override int GetProtocolId() { return (int)ChatProtocol.M2C_Ping; }

		public override void Serialize(PacketArchive ar) { }
	}

	/// <summary>
	/// Sent on every connect. ncid 0 asks the server for a normal channel; gcid 0 means no guild.
	/// </summary>
	public class C2M_Connect : ChatPacketBase
	{
		public ulong uid;
		public ulong gcid;
		public ulong ncid;
		public string nclang;
		public string country;
		public string token;

		public override int GetProtocolId() { return (int)ChatProtocol.C2M_Connect; }

		public override void Serialize(PacketArchive ar)
		{
			ar.Serialize(ref uid);
			ar.Serialize(ref gcid);
			ar.Serialize(ref ncid);
			ar.Serialize(ref nclang);
			ar.Serialize(ref country);
			ar.Serialize(ref token);
		}
	}

	public class M2C_Connect : ChatPacketBase
	{
		public ulong ncid;
		public string nclang;
		public ulong gcid;

		public override int GetProtocolId() { return (int)ChatProtocol.M2C_Connect; }

		public override void Serialize(PacketArchive ar)
		{
			ar.Serialize(ref ncid);
			ar.Serialize(ref nclang);
			ar.Serialize(ref gcid);
		}
	}

	public class C2M_ChannelMove : ChatPacketBase
	{
		public ulong cid;
		public string nclang;

		public override int GetProtocolId() { return (int)ChatProtocol.C2M_ChannelMove; }

		public override void Serialize(PacketArchive ar)
		{
			ar.Serialize(ref cid);
			ar.Serialize(ref nclang);
		}
	}

	public class M2C_ChannelMove : ChatPacketBase
	{
		public ulong cid;
		public string nclang;

		public override int GetProtocolId() { return (int)ChatProtocol.M2C_ChannelMove; }

		public override void Serialize(PacketArchive ar)
		{
			ar.Serialize(ref cid);
			ar.Serialize(ref nclang);
		}
	}

	/// <summary>
	/// type 1 is the guild channel.
	/// </summary>
	public class C2M_ChannelJoin : ChatPacketBase
	{
		public int type;
		public ulong cid;
		public string token;

		public override int GetProtocolId() { return (int)ChatProtocol.C2M_ChannelJoin; }

		public override void Serialize(PacketArchive ar)
		{
			ar.Serialize(ref type);
			ar.Serialize(ref cid);
			ar.Serialize(ref token);
		}
	}

	public class M2C_ChannelJoin : ChatPacketBase
	{
		public int type;
		public ulong cid;

		public override int GetProtocolId() { return (int)ChatProtocol.M2C_ChannelJoin; }

		public override void Serialize(PacketArchive ar)
		{
			ar.Serialize(ref type);
			ar.Serialize(ref cid);
		}
	}

	public class C2M_ChannelLeave : ChatPacketBase
	{
		public int type;

		public override int GetProtocolId() { return (int)ChatProtocol.C2M_ChannelLeave; }

		public override void Serialize(PacketArchive ar)
		{
			ar.Serialize(ref type);
		}
	}

	public class M2C_ChannelLeave : ChatPacketBase
	{
		public int type;

		public override int GetProtocolId() { return (int)ChatProtocol.M2C_ChannelLeave; }

		public override void Serialize(PacketArchive ar)
		{
			ar.Serialize(ref type);
		}
	}

	/// <summary>
	/// type is a ChatMsgType; body is ChatParser.BuildMessage of a ChatMsgProfile.
	/// </summary>
	public class C2M_Chat : ChatPacketBase
	{
		public int type;
		public byte[] body;

		public override int GetProtocolId() { return (int)ChatProtocol.C2M_Chat; }

		public override void Serialize(PacketArchive ar)
		{
			ar.Serialize(ref type);
			ar.Serialize(ref body);
		}
	}

	/// <summary>
	/// Chat to the listed accounts, or to the channel as well when isBroadcast.
	/// </summary>
	public class C2M_ChatTo : ChatPacketBase
	{
		public int type;
		public byte[] body;
		public bool isBroadcast;
		public List<ulong> uids = new List<ulong>();

		public override int GetProtocolId() { return (int)ChatProtocol.C2M_ChatTo; }

		public override void Serialize(PacketArchive ar)
		{
			ar.Serialize(ref type);
			ar.Serialize(ref body);
			ar.Serialize(ref isBroadcast);
			ar.SerializeArray(uids);
		}
	}

	/// <summary>
	/// A chat message relayed by the server; uid is the sender's account.
	/// </summary>
	public class M2C_Chat : ChatPacketBase
	{
		public ulong uid;
		public int type;
		public byte[] body;

		public override int GetProtocolId() { return (int)ChatProtocol.M2C_Chat; }

		public override void Serialize(PacketArchive ar)
		{
			ar.Serialize(ref uid);
			ar.Serialize(ref type);
			ar.Serialize(ref body);
		}
	}

	/// <summary>
	/// error is a ChatError; errorProtocol is the protocol that failed.
	/// </summary>
	public class M2C_Error : ChatPacketBase
	{
		public int error;
		public int errorProtocol;

		public override int GetProtocolId() { return (int)ChatProtocol.M2C_Error; }

		public override void Serialize(PacketArchive ar)
		{
			ar.Serialize(ref error);
			ar.Serialize(ref errorProtocol);
		}
	}
}
