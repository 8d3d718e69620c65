/*
 * Shows one guild siege match row: guild info with grade and score, a win or lose marker, and a
 * click that opens the match's plays. The first Init passes the match's grade and score straight
 * to GuildInfoUI.Init. The second Init picks the attack or defense side's grade and scores, and
 * flips the marker for the defender. Both keep the match and guild, so OnClickDetail can build a
 * log from them.
 */
using UnityEngine;

public class GuildSiegeBattleListItem : GuildInfoUI 
{
    public GameObject winObj;
    public GameObject LoseObj;
    public Color winColor;
    public Color loseColor;

    private GWarMatchInfo _matchInfo;
    private GWarGuildInfo _guildInfo;

    public void Init(GWarMatchInfo _match_info, GWarGuildInfo _guild_info, bool _is_name_only = false)
    {
        if (null == _match_info || null == _guild_info)
        {
            return;
        }
        _matchInfo = _match_info;
        _guildInfo = _guild_info;
        
        Init(_guildInfo, _match_info.gwarGrade, _match_info.gwarScore, _is_name_only);
        // playResult is cast straight to BattleFinishType, so its numbering must match that
        // enum's.
        SetActive((BattleFinishType)_matchInfo.playResult);
    }

    public void Init(bool _is_attack, GWarMatchInfo _match_info, 
        GWarGuildInfo _guild_info, bool _is_name_only = false)
    {
        if (null == _match_info || null == _guild_info)
        {
            return;
        }
        _matchInfo = _match_info;
        _guildInfo = _guild_info;

        // The grade comes from the side this row stands for; score 0 is passed here because
        // SetGuildScore sets the guild and personal scores just after.
        int grade = (_is_attack) ? _match_info.gwarGrade : _match_info.dGwarGrade;
        Init(_guildInfo, grade, 0, _is_name_only);

        int guild_score = (_is_attack) ? _match_info.gwarScore : _match_info.dGwarScore;
        int personal_score = (_is_attack) ? _match_info.score : _match_info.dScore;
        SetGuildScore(guild_score, personal_score);

        BattleFinishType result = (BattleFinishType)_matchInfo.playResult;
        // playResult is the attacker's result, so the defender row shows the opposite marker.
        if (!_is_attack && result != BattleFinishType.None)
            result = (result == BattleFinishType.Win) ? BattleFinishType.Lose : BattleFinishType.Win;
        SetActive(result);
    }
    /// <summary>
    /// The row's match opens with its plays in the detail window.
    /// </summary>
    public void OnClickDetail()
    {
        // Until an Init with non-null input has run, the click does nothing.
        if (null == _matchInfo)
        {
            return;
        }
        GuildSiegeSub_DefenseDetailInfo.data.SetData(new GWarMatchLogInfo(_matchInfo), null);
        UIMgr.OpenSubWindow(SubWindowType.guildSiegeDefenseDetailInfo);
    }

    /// <summary>
    /// Both markers are hidden first so a reused row shows no stale one; None leaves both hidden,
    /// Win shows winObj, and any other value shows LoseObj.
    /// </summary>
    private void SetActive(BattleFinishType _is_win)
    {
        UIMgr.SetActive(winObj, false);
        UIMgr.SetActive(LoseObj, false);
        switch (_is_win)
        {
            case BattleFinishType.None: break;
            case BattleFinishType.Win: UIMgr.SetActive(winObj, true); break;
            default: UIMgr.SetActive(LoseObj, true); break;
        }
    }
}
