/*
 * Holds one friend entry as a value type, with a validity test and a reset.
 */
using System;

public struct FriendData
{
    public Int32               friendType;
    public UInt64              friendId;
    public Int32               heroID;
    public Int32               playerLevel;
    public Int32               heroLevel;
    public string              nickName;
    public long                lastLoginTime;
    public Int32               arenaGrade;       // 아레나 등급
    public Int32               arenaPoint;       // 아레나 RP
    public long                lastFriendPointTime;
    public long                lastCombatTime;   // 마지막 전투 시간
    public Int32               awakeLevel;
    public Int32               leaderSkillID;
    public Int32               transCount;//전직횟수 + 총 각성횟수

    /// <summary>
    /// An entry counts as valid only when both friendType and heroID are nonzero; every other field
    /// is ignored, so an entry with a zero player level still passes.
    /// </summary>
    public bool IsValid()
    {
        if (0 == friendType ||
             0 == heroID)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// After Clear, IsValid returns false because friendType and heroID are zero.
    /// </summary>
    public void Clear()
    {
        friendType = 0;
        heroID = 0;
        playerLevel = 0;
        heroLevel = 0;
        nickName = String.Empty;
        lastLoginTime = 0;
        arenaGrade = 0;
        arenaPoint = 0;
        lastFriendPointTime = 0;
        lastCombatTime = 0;
        awakeLevel = 0;
        leaderSkillID = 0;
        transCount = 0;
    }
}
