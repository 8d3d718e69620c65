using ProtoBuf;

namespace ProtoDefine.GameProtocol
{
    public enum FriendType
    {
        /// <summary>
        /// Zero is the default, so an unset FriendType reads as System.
        /// </summary>
        System      = 0,
        Recommand   = 1,
    }

    public enum GMEventShopLimitType
    {
    }

    public enum ItemDurationType
    {
        None,
        /// <summary>
        /// The numbers are implicit (None 0, DailyGemPackage 1), so a member inserted above this
        /// one shifts its value.
        /// </summary>
        DailyGemPackage,
    }

    [ProtoContract]
    public class DefMail : Extensible
    {
        /// <summary>
        /// Member numbers are the wire tags; renaming a field is harmless, renumbering it breaks
        /// the exchange with the server.
        /// </summary>
        [ProtoMember(1)] public ulong mailUid;
        [ProtoMember(2)] public int mailType;
        [ProtoMember(3)] public long expireDate;
        [ProtoMember(4)] public int rewardType;
        [ProtoMember(5)] public int rewardValue;
        [ProtoMember(6)] public int rewardCount;
        [ProtoMember(7)] public int param;
        [ProtoMember(8)] public string contents;
    }
}
