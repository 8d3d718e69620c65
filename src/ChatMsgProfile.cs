/*
 * Chat message bodies carry the sender's profile ahead of the message data. Serialize handles the
 * profile fields and then calls the subclass's SerializeMessage. The same method serves both
 * reading and writing, so the field order here is the wire layout.
 */
using System.Text;
using ProtoBuf;
using ProtoNet;

public abstract class ChatMsgProfile : ChatPacketBuilder
{
	public string country;

	public string nick;

	public string guildName;

	public int level;

	public int heroId;

	public int pvpGrade;

	/// <summary>
	/// Runs after the profile fields; its order has to match the peer's.
	/// </summary>
	public abstract void SerializeMessage(PacketArchive ar);

	public override void Serialize(PacketArchive ar)
	{
		ar.Serialize(ref country);
		ar.Serialize(ref nick);
		ar.Serialize(ref level);
		ar.Serialize(ref heroId);
		ar.Serialize(ref pvpGrade);
		// Serialized last among the profile fields, though declared third.
		ar.Serialize(ref guildName);

		SerializeMessage(ar);
	}
}

public class ChatMsgText : ChatMsgProfile
{
	public string msg;

	public ChatMsgText() { }

	public override void SerializeMessage(PacketArchive ar)
	{
		ar.Serialize(ref msg);
	}
}

public class ChatMsgEvent : ChatMsgProfile
{
	public int type;
	public int id;
	public int p1;
	public int p2;
	public int p3;
	public int p4;
	public int p5;
	public int p6;
	public int p7;
	public int p8;
	public int p9;
	public int p10;
	public int p11;
	public int p12;
	public int p13;
	public string p14;

	public string OpponentCountry;
	public string OpponentNickName;
	public ulong OpponentSerialID;
	public int OpponentLevel;
	public int OpponentHeroId;
	public int OpponentPvpGrade;

	public string enemyName;
	public string enemyDamage;

	public ChatMsgEvent() { }

	public override void SerializeMessage(PacketArchive ar)
	{
		// The event type takes a single byte.
		ar.SerializeByte(ref type);
		ar.Serialize(ref id);
		ar.Serialize(ref p1);
		ar.Serialize(ref p2);
		ar.Serialize(ref p3);
		ar.Serialize(ref p4);
		ar.Serialize(ref p5);
		ar.Serialize(ref p6);
		ar.Serialize(ref p7);
		ar.Serialize(ref p8);
		ar.Serialize(ref p9);
		ar.Serialize(ref p10);
		ar.Serialize(ref p11);
		ar.Serialize(ref p12);
		ar.Serialize(ref p13);
		ar.Serialize(ref p14, Encoding.UTF8);
		
		// The opponent and raid fields are written on every event, whatever its type.
		ar.Serialize(ref OpponentCountry, Encoding.UTF8);
		ar.Serialize(ref OpponentNickName, Encoding.UTF8);
		ar.Serialize(ref OpponentSerialID);
		ar.Serialize(ref OpponentLevel);
		ar.Serialize(ref OpponentHeroId);
		ar.Serialize(ref OpponentPvpGrade);

		ar.Serialize(ref enemyName, Encoding.UTF8);
		ar.Serialize(ref enemyDamage);
	}
}
