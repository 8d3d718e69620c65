/*
 * Holds one received frame: its protocol id and a private copy of the body, or a shared empty
 * array when there is no body.
 */
using ProtoNet;

public class ChatPacket
{
	public const int HeaderSize = 4;

	public const int OffsetProtocol = sizeof(ushort);

	public ushort protocol;

	public byte[] bytes;
	private static byte[] _emptyBytes = new byte[0];

	public ChatPacket(ushort protocol, byte[] body, int offset, int count)
	{
		this.protocol = protocol;

		if (body != null && count > 0)
		{
			bytes = new byte[count];
			System.Array.Copy(body, offset, bytes, 0, count);
		}
		else
		{
			this.bytes = _emptyBytes;
		}
	}
}
