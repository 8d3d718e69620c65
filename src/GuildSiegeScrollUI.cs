/*
 * Draws one siege match card: enemy guild info, HP and win bars, a countdown and a row of tower
 * icons. Init with match info shows a live match from its serial and percentages, reading towers
 * from the war manager's copy of that match. Init with a guild and tower list shows the guild and
 * its towers by slot and marks empty slots. The serial kept by the first form lets a tower-log
 * event open the battle start window; the second form clears it, so such events are ignored.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public partial class GuildSiegeScrollUI : MonoBehaviour
{
    public Text timeText;
    public Image greenHpBar;
    public Image redHpBar;
    public Text hpPercentText;
    public Text winPercentText;
    public RectTransform attackWinIconTransform;
    public float defaultHpBarWidth;

    public GuildInfoUI enemyGuildInfoUI;
    public GuildSiegeDefenseTowerIcon[] towerIconArray;

    /// <summary>
    /// Non-zero only after the match-info Init; OnUpdatedTowerLog acts only then.
    /// </summary>
    private ulong _matchSerial;

    public void Init(GWarMatchInfo _match_info, bool _is_my)
    {
        if (null != _match_info)
        {
            _matchSerial = _match_info.matchSerial;

            InitUI(_match_info, _is_my);
            // Passes the serial rather than the match info, so the towers come from the war
            // manager's current war data.
            InitIconData(_matchSerial, _is_my);
        }
    }

    public void Init(GWarGuildInfo _guild_info, List<GWarPlayerCL> _tower_list, bool _is_my)
    {
        // Cleared so a tower log reported later does not open the battle start window for this
        // card.
        _matchSerial = 0;

        if (null != enemyGuildInfoUI)
        {
            enemyGuildInfoUI.Init(_guild_info, true);
        }

        InitIconData(_tower_list, _is_my);
    }

    private void InitUI(GWarMatchInfo _match_info, bool _is_my)
    {
        float winRatio = GetRatio(_match_info.winPercent);
        float hpRatio = GetRatio(_match_info.hpPercent);

        if (null != greenHpBar)
        {
            UIMgr.SetActive(greenHpBar.transform.parent.gameObject, true);
            greenHpBar.fillAmount = hpRatio;
        }

        if (null != redHpBar)
        {
            // The red bar shows the smaller ratio: HP 40 and win 30 give 0.6 and 0.7, so green and
            // red both fill 0.6.
            redHpBar.fillAmount = winRatio < hpRatio ? winRatio : hpRatio;
        }

        if (null != hpPercentText)
        {
            // Formatted as a percentage with two decimals, so 0.6 shows about 60.00%.
            hpPercentText.text = hpRatio.ToString("p2");
        }

        if (null != winPercentText)
        {
            winPercentText.text = winRatio.ToString("p2");
        }

        if (null != timeText)
        {
            StartCoroutine(OnProcess_EndTimer(_match_info.endTime));
        }

        if (null != attackWinIconTransform)
        {
            Vector2 anchoredPos = Vector2.zero;
            // The icon sits at the share of the bar width given by the inverted win percentage:
            // width 400 and win 30 put it at x 280.
            anchoredPos.x = defaultHpBarWidth * GetRatio(_match_info.winPercent);
            attackWinIconTransform.anchoredPosition = anchoredPos;
        }

        if (null != enemyGuildInfoUI)
        {
            UIMgr.SetActive(enemyGuildInfoUI.gameObject, true);
            enemyGuildInfoUI.Init(_match_info.defenseGuildInfo, _match_info.dGwarGrade, _match_info.dGwarScore, true);
        }
    }

    private float GetRatio(float _percent)
    {
        // Turns a 0 to 100 percentage into the remaining share: 30 gives 0.7, and 100 gives 0.
        return 1 - (_percent * 0.01f);
    }

    private IEnumerator OnProcess_EndTimer(long _end_time)
    {
        TimeSpan ts;
        StringBuilder sb;

        // The loop never ends for a positive end time; after the deadline the text stays at zero
        // and only a disable stops it.
        while (0 < _end_time)
        {
            // Hours wrap at 24 and fields are not zero-padded.
            ts = Helper_Guild.ConvertToTimeSpan(_end_time - GameTime.Time);
            sb = new StringBuilder();

            sb.AppendFormat("{0}:{1}:{2}"
                , ts.Hours
                , ts.Minutes
                , ts.Seconds);

            timeText.text = sb.ToString();

            yield return GameUtil.DefalutDelay;
        }
    }

    /// <summary>
    /// Towers of a match of my guild's season, by their index; an empty tower shows as alpha.
    /// </summary>
    private void InitIconData(ulong _match_serial, bool _is_my)
    {
        ClearDefenseTowerIndex();

        GWarMatchInfo match_info = GuildWarMgr.Instance.curGWarInfo.GetMatchInfo(_match_serial);
        if (null == match_info || null == towerIconArray)
            return;

        GWarDefensePlayerInfo[] tower_index = match_info.towerIndex;
        // Icons and match towers pair by position, and the shorter of the two bounds the loop.
        for (int i = 0, count = towerIconArray.Length; i < count && i < tower_index.Length; i++)
        {
            if (null == towerIconArray[i])
                continue;

            UIMgr.SetActive(towerIconArray[i].gameObject, true);
            // A null tower entry is still passed on, with the alpha flag set.
            towerIconArray[i].Init(i, _match_serial, tower_index[i], _is_my, null == tower_index[i]);
        }
    }

    /// <summary>
    /// A tower's log, asked for by a touch on a tower of the match on show, opens the battle start
    /// window (the attack layout in my attack match).
    /// </summary>
    private void OnUpdatedTowerLog()
    {
        if (0 < _matchSerial)
        {
            // The attack flag tells the window whether this serial is my attack match.
            GuildSiegeSub_BattleStart.data.SetData(GuildWarMgr.Instance.towerLog, GuildWarMgr.Instance.curGWarInfo.IsMyAttackMatchSerial(_matchSerial));
            UIMgr.OpenSubWindow(SubWindowType.guildSiegeBattleStart);
        }
    }

    private void InitIconData(List<GWarPlayerCL> _tower_list, bool _is_my)
    {
        ClearDefenseTowerIndex();

        if (null == _tower_list)
            return;

        int count = _tower_list.Count;
        for (int i = 0; i < count; i++)
        {
            GWarPlayerCL _info = _tower_list[i];
            if (null == _info)
                continue;

            // Tower Index Set
            SetDefenseTowerIndex(_info.slot, _info, _is_my);
        }

        // Runs after the slot pass to fill the slots no player took.
        SetAlphaTower(_tower_list, _is_my);
    }

    private void ClearDefenseTowerIndex()
    {
        if (null != towerIconArray)
        {
            for (int i = 0, count = towerIconArray.Length; i < count; i++)
            {
                if (null != towerIconArray[i])
                {
                    UIMgr.SetActive(towerIconArray[i].gameObject, false);
                }
            }
        }
    }

    private void SetDefenseTowerIndex(int _server_index, GWarPlayerCL _player, bool _is_my)
    {
        if (null == towerIconArray)
            return;

        if (null == _player)
            return;

        // Slot 0 or below is ignored, as is any slot past the icon array.
        if (0 >= _server_index)
            return;

        // Server slots start at 1, so slot 3 fills icon index 2.
        int index = _server_index - 1;

        if (false == IsValidTowerIndex(index))
            return;

        UIMgr.SetActive(towerIconArray[index].gameObject, true);
        towerIconArray[index].Init(index, _player, _is_my, false);
    }

    // 타워 외곽 이펙트 SetActive
    private void SetAlphaTower(List<GWarPlayerCL> _tower_list, bool _is_my)
    {
        int slotIndex = 0;
        int playerIndex = 0;
        for (int i = 0, count = towerIconArray.Length; i < count; ++i)
        {
            slotIndex = i + 1;

            // Slots are matched by number: with four icons and players in slots 1 and 3, the icons
            // at index 1 and 3 (slots 2 and 4) get a null player shown as alpha.
            playerIndex = _tower_list.FindIndex(data => data.slot == slotIndex);

            if (playerIndex < 0)
            {
                UIMgr.SetActive(towerIconArray[i].gameObject, true);
                towerIconArray[i].Init(i, null, _is_my, true);
            }
        }
    }

    private bool IsValidTowerIndex(int _index)
    {
        if (null != towerIconArray && 0 <= _index && towerIconArray.Length > _index)
        {
            return true;
        }

        return false;
    }

    private void OnEnable()
    {
        // The event is static, so each enabled card receives it; only cards holding a serial
        // react.
        GuildWarMgr.eventUpdatedTowerLog += OnUpdatedTowerLog;
    }
    private void OnDisable()
    {
        GuildWarMgr.eventUpdatedTowerLog -= OnUpdatedTowerLog;
    }
}
