/*
 * One Serialize method serves both directions: Parse runs it with a reader over a buffer, and
 * Build runs it with a writer into a new array or at a stream's current position.
 */
using ProtoNet;

public abstract class ChatPacketBuilder
{
	public abstract void Serialize(PacketArchive ar);

	#region Protocol Packing Method

	public void Parse(byte[] buffer)
	{
		using (var stream = new PacketStream(buffer, true))
		{
			var reader = new PacketReader(stream, 0);
			Serialize(reader);
		}
	}

	public byte[] Build()
	{
		using (var stream = new PacketStream(0))
		{
			var writer = new PacketWriter(stream, 0);
			Serialize(writer);
			return stream.ToArray();
		}
	}

	public void Build(PacketStream stream)
	{
		var writer = new PacketWriter(stream, (int)stream.Position);
		Serialize(writer);
	}

	#endregion// Packing Method
}
