using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class GuildSiegeResultWindow : MainWindow 
{
    public GuildSiegeResultActorGroup playerGroup;
    public GuildSiegeResultActorGroup enemyGroup;

    public Text guildPointText;
    public Text damageText;
    public Image winImage;

    public Sprite winSprite;
    public Sprite loseSprite;

    public GameObject replayBtn;

    /// <summary>
    /// Both guild infos start as empty objects so UpdateActorGroup never receives null before real
    /// data is applied.
    /// </summary>
    private GWarGuildInfo _gwarAttackGuildInfo = new GWarGuildInfo();
    private GWarGuildInfo _gwarDefenseGuildInfo = new GWarGuildInfo();

    #region MainWindow
    protected override WindowType GetWindowType()
    {
        return WindowType.guildSiegeResult;
    }
    protected override void InitWindow()
    {
    }
    protected override IEnumerator OnProcess_Open()
    {
        // The base UI is set up before the two groups fill their parts.
        InitUI();
        UpdatePlayerGroup();
        UpdateEnemyGroup();
        yield return null;
    }
    protected override IEnumerator OnProcess_Close()
    {
        yield return null;
    }
    #endregion

    #region Method

    /// <summary>
    /// Any missing argument ends the update silently and leaves that side of the result screen
    /// untouched.
    /// </summary>
    private void UpdateActorGroup(GuildSiegeResultActorGroup _group, BattleActorDataGroup _actor_group,
        GWarGuildInfo _guild_info, int _kill_count, int _account_level, string _account_name)
    {
        if (null == _group)
        {
            return;
        }
        if (null == _actor_group)
        {
            return;
        }
        if (null == _guild_info)
        {
            return;
        }

        // Actors are sorted by start slot before display so they appear in the same order as their
        // formation.
        _actor_group.ApplySort_StartSlotIndex();
        _group.UpdateGuildName(_guild_info.guildName);
        _group.UpdatePlayerName(_account_level, _account_name);
        _group.UpdateKillCount(_kill_count);
        _group.UpdateGuildMark(_guild_info.markBGIndex, _guild_info.markBGColor,
            _guild_info.markIndex, _guild_info.markColor);
        _group.UpdateActorData(_actor_group);
    }
    #endregion
}
