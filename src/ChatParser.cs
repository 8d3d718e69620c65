using System;
using ProtoNet;

/// <summary>
/// Frames chat packets for ChatConnection and reads them back: u16 total length (header
/// included) | u16 protocol | body.
/// </summary>
public static class ChatParser
{
	public static Action<Exception> HandleException;

	public static ArraySegment<byte> BuildPacket(ChatPacketBase packet)
	{
		byte[] body = packet.Build();

		using (var stream = new PacketStream(ChatPacket.HeaderSize + body.Length))
		{
			stream.Write((ushort)(ChatPacket.HeaderSize + body.Length));
			stream.Write((ushort)packet.GetProtocolId());
			stream.Write(body, 0, body.Length);
			return new ArraySegment<byte>(stream.ToArray());
		}
	}

	/// <summary>
	/// Chat message body: the sender's profile followed by the text or the event.
	/// </summary>
	public static byte[] BuildMessage(ChatMsgProfile message)
	{
		return message.Build();
	}

	/// <summary>
	/// Null when the body does not parse; the exception goes to HandleException.
	/// </summary>
	public static T ParsePacket<T>(ChatPacket packet) where T : ChatPacketBuilder, new()
	{
		try
		{
			T res = new T();
			res.Parse(packet.bytes);
			return res;
		}
		catch (Exception e)
		{
			if (HandleException != null)
			{
				HandleException(e);
			}
		}
		return null;
	}
}
