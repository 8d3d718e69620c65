/*
 * A serializable packet that also reports its protocol id.
 */
using ProtoNet;

public abstract class ChatPacketBase : ChatPacketBuilder
{
	public abstract int GetProtocolId();
}
