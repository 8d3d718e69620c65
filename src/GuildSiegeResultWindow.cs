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
    /// <summary>
    /// The war info is asked again first: the attack match then carries the play just finished (and
    /// the guild's members their siege points).
    /// </summary>
    protected override IEnumerator OnProcess_Open()
    {
        GuildWarMgr.Instance.TryGWarInfo();
        GuildMgr.Instance.TryGuildInfo();
        while (NetworkMgr.GetInstance().isRequestingStatus())
        {
            yield return null;
        }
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
    /// Result mark, the guild point of the attack match and the damage it has dealt (this play
    /// included); the two guilds are those of my attack match.
    /// </summary>
    private void InitUI()
    {
        GWarMatchInfo attack_info = GuildWarMgr.Instance.curGWarInfo.attackInfo;
        _gwarAttackGuildInfo = attack_info.attackGuildInfo;
        _gwarDefenseGuildInfo = attack_info.defenseGuildInfo;

        BattleHandle handle = UIMgr.Instance.battleHandle as BattleHandle;
        bool is_win = (null != handle && BattleFinishType.Win == handle.lastBattleFinishType);

        if (null != winImage)
        {
            winImage.sprite = is_win ? winSprite : loseSprite;
        }
        if (null != guildPointText)
        {
            guildPointText.text = attack_info.score.ToString();
        }
        if (null != damageText)
        {
            damageText.text = attack_info.damage.ToString();
        }
        // A friendly match has no attack chance to spend, so it can always be played again.
        UIMgr.SetActive(replayBtn, GuildSiegePrepareWindow.isFriendshipBattle);
    }

    /// <summary>
    /// My side: my team, the enemies it killed, my level and name.
    /// </summary>
    private void UpdatePlayerGroup()
    {
        BattleHandle_GuildSiege handle = UIMgr.Instance.battleHandle as BattleHandle_GuildSiege;
        if (null == handle)
        {
            return;
        }
        UpdateActorGroup(playerGroup, handle.GetPlayerActorGroup(0), _gwarAttackGuildInfo,
            handle.GetDeadActorCount(ActorType.Enemy), AccountMgr.Instance.level, AccountMgr.Instance.nickName);
    }

    /// <summary>
    /// The tower's side: its team, the heroes of mine it killed, its owner's level and name.
    /// </summary>
    private void UpdateEnemyGroup()
    {
        BattleHandle_GuildSiege handle = UIMgr.Instance.battleHandle as BattleHandle_GuildSiege;
        if (null == handle)
        {
            return;
        }
        BattleUserAccountData enemy = handle.GetEnemyUserAccountData();
        UpdateActorGroup(enemyGroup, handle.GetEnemyActorGroup(0), _gwarDefenseGuildInfo,
            handle.GetDeadActorCount(ActorType.Player),
            (null != enemy) ? enemy.accountLevel : 0, (null != enemy) ? enemy.nickName : string.Empty);
    }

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
