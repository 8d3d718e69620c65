/// <summary>
/// Value holder for one enemy guild member's account: id, nickname, level, profile actor id and PvP
/// grade, all set together by the constructor.
/// </summary>
public struct GuildEnemyAccountData
{
    public ulong accountID;
    public string nickName;
    public int accountLevel;
    public int profileActorID;
    public int pvpGrade;

    public GuildEnemyAccountData(ulong _accountid, string _nickname, int _level, int _profileid, int _pvpGrade)
    {
        accountID = _accountid;
        nickName = _nickname;
        accountLevel = _level;
        profileActorID = _profileid;
        pvpGrade = _pvpGrade;
    }
}
