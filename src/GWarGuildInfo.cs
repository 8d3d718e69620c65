//====================================================================================
// 경기에 참여하는 길드 정보
//====================================================================================
public class GWarGuildInfo
{
    /// <summary>
    /// Set once data arrives through either update method and reset by Clear. UpdateGuildInfo uses
    /// it to decide whether a null message is an error.
    /// </summary>
    private bool _initialized;

    public GWarGuildInfo()
    {
        Clear();
    }



    public ulong guildSerial { get; private set; }
    public string guildName { get; private set; }
    public int markBGIndex { get; private set; }
    public int markBGColor { get; private set; }
    public int markIndex { get; private set; }
    public int markColor { get; private set; }
    public ulong masterAccountSerial { get; private set; }
    public string masterNickName { get; private set; }
    public int masterLevel { get; private set; }
    public int guildWarRank { get; private set; }
    public int guildWarGrade { get; private set; }
    public int guildWarScore { get; private set; }
    /// <summary>
    /// Only UpdateGuildInfo sets this; UpdateMyGuildInfo leaves the previous value.
    /// </summary>
    public int guildWarEntry { get; private set; }



    public void Clear()
    {
        guildSerial = 0ul;
        guildName = string.Empty;
        markBGIndex = 0;
        markBGColor = 0;
        markIndex = 0;
        markColor = 0;
        masterAccountSerial = 0ul;
        masterNickName = string.Empty;
        masterLevel = 0;
        guildWarRank = 0;
        guildWarGrade = 0;
        guildWarScore = 0;
        guildWarEntry = 0;

        // Reset here so a later null message is logged as an error again. GWarMatchInfo.Clear
        // reaches this path for both of its guilds.
        _initialized = false;
    }

    // 내 길드 정보로 갱신 : 길드가 없으면 초기화
    public void UpdateMyGuildInfo()
    {
        // Reads the guild from GuildMgr.Instance. Without a guild, every field returns to its
        // cleared value.
        MyGuildInfo my_guild = GuildMgr.Instance.myGuildInfo;
        if (null == my_guild)
        {
            Clear();
            return;
        }
        // Marked before the copy, so a later null message to UpdateGuildInfo keeps these values
        // silently.
        _initialized = true;

        guildSerial = my_guild.guildSerial;
        guildName = my_guild.guildName;
        markBGIndex = my_guild.markBackIndex;
        markBGColor = my_guild.markBackColorIndex;
        markIndex = my_guild.markIndex;
        markColor = my_guild.markColorIndex;
        masterAccountSerial = my_guild.masterAccountSerial;
        masterNickName = my_guild.masterNickName;
        masterLevel = my_guild.masterLevel;

        guildWarRank = my_guild.guildWarRank;
        guildWarGrade = my_guild.guildWarGrade;
        guildWarScore = my_guild.guildWarScore;
    }

    // 길드 정보 갱신
    public void UpdateGuildInfo(ProtoDefine.GameProtocol.DefGWarGuild _guild)
    {
        if (null == _guild)
        {
            // A null message never changes the stored values. It is logged only when nothing has
            // been received since construction or the last Clear.
            if (false == _initialized)
            {
                UnityEngine.Debug.LogError("DefGWarGuild is null.");
            }
            // 이전에 정보를 받은 경우가 있으면, 에러 아님.
            return;
        }
        _initialized = true;

        // 길드 정보
        guildSerial = _guild.guildUid;
        guildName = _guild.guildName;
        markBGIndex = _guild.markbType;
        markBGColor = _guild.markbColor;
        markIndex = _guild.markType;
        markColor = _guild.markColor;
        masterAccountSerial = _guild.masterAccountUid;
        masterNickName = _guild.masterNickname;
        masterLevel = _guild.masterLevel;

        // 길드 교전 정보
        guildWarRank = _guild.gwarRank;
        guildWarGrade = _guild.gwarGrade;
        guildWarScore = _guild.gwarScore;
        guildWarEntry = _guild.gwarEntry;
    }
}
