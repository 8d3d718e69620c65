/*
 * Drives the raid ranking panel: a tab bar switching between sub-panels, a summary of the previous
 * boss, and member and guild ranking lists. While enabled, it listens to the shared toggle click
 * event and to the raid manager's ranking events, and asks for both rankings. Each reply replaces
 * the stored list and resizes its scroll view, which then calls back for each visible row to fill
 * it from that list.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using ProtoDefine.GameProtocol;

public partial class GuildRaidSub_RankInfo : MonoBehaviour
{
    public ToggleGroupUI tapToggleGroup;
    /// <summary>
    /// Tab panels in tab order; OnChangeToggle shows only the one at the chosen index.
    /// </summary>
    public List<GameObject> toggleObject;

    // Boss Toggle
    public GameObject bossEnable;
    public GameObject bossDisable;
    public Text bossTitle;
    public UIAssetIcon bossImg;
    public Text bossDmg;
    public Text bossTime;

    // Member Toggle
    public ToggleGroupUI memberToggleGroup;
    public ScrollContent_GuildRaidGuildMemberRankListItem scrollContent_Member;
    private List<DefGRaidMemberRankInfo> memberRankList = new List<DefGRaidMemberRankInfo>();
    private bool curMemberList = true;

    // Guild Toggle
    public ToggleGroupUI guildToggleGroup;
    public ScrollContent_GuildRaidGuildRankListItem scrollContent_Guild;
    private List<DefGRaidGuildRankInfo> guildRankList = new List<DefGRaidGuildRankInfo>();
    private bool curGuildList = true;

    private void Start() {
        // All three groups start on their first toggle.
        tapToggleGroup.SetDefaultToggleIndex(0);
        memberToggleGroup.SetDefaultToggleIndex(0);
        guildToggleGroup.SetDefaultToggleIndex(0);
    }

    public void UpdateInfo() {
        // Only the previous-boss summary is refreshed here; the rankings come from the requests
        // made on enable and on sub-tab clicks.
        UpdateBeforeBossInfo();
    }

    /// <summary>
    /// Listens while shown and asks for both rankings.
    /// </summary>
    private void OnEnable() {
        ToggleGroupUI.eventClickToggle += OnClickToggle;
        GuildRaidMgr.eventUpdateMemberRankList += UpdateGuildMemberRank;
        GuildRaidMgr.eventUpdateGuildRankList += UpdateGuildRank;

        GuildRaidMgr.Instance.TryGuildRaidMemberRankList();
        GuildRaidMgr.Instance.TryGuildRaidRankList();
    }

    /// <summary>
    /// The tab group switches panels; the member and guild groups pick which list they show and ask
    /// for it again.
    /// </summary>
    private void OnClickToggle(int _preIndex, int _curIndex, ToggleGroupUI _groupUI) {
        // The click event is shared by every toggle group, so the sender picks the branch, and
        // clicks from any other group are ignored.
        if (tapToggleGroup == _groupUI) {
            OnChangeToggle(_curIndex);
        } else if (memberToggleGroup == _groupUI) {
            curMemberList = (0 == _curIndex);
            GuildRaidMgr.Instance.TryGuildRaidMemberRankList();
        } else if (guildToggleGroup == _groupUI) {
            curGuildList = (0 == _curIndex);
            GuildRaidMgr.Instance.TryGuildRaidRankList();
        }
    }

    /// <summary>
    /// The boss beaten before the current one: its portrait, the guild's damage and the time it took.
    /// </summary>
    private void UpdateBeforeBossInfo() {
        GuildRaidMgr raid = GuildRaidMgr.Instance;
        GuildRaidBossInfo before = raid.beforeBossInfo;
        // Without a raid row for the previous boss, the panel swaps to its disabled variant and
        // every text keeps its old value.
        bool hasBoss = null != before.bossRaidInfo;

        UIMgr.SetActive(bossEnable, hasBoss);
        UIMgr.SetActive(bossDisable, !hasBoss);
        if (false == hasBoss) {
            return;
        }

        // The boss is found in two hops: the stage picks a map id from the raid boss row, and that
        // map's mob info names the boss actor. If either lookup fails, the portrait and title keep
        // their old values.
        GDS_ClientDefine.GDS_MapMobInfo mobInfo = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_MapMobInfo>(GetRaidMapID(before.bossRaidInfo, before.step));
        GDS_ClientDefine.GDS_Actor boss = (null != mobInfo) ? GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Actor>(mobInfo.BossActor) : null;
        if (null != boss) {
            if (null != bossImg) {
                bossImg.LoadActorIcon(boss.ID, false);
            }
            if (null != bossTitle) {
                bossTitle.text = LocalizeMgr.GetLocalizeString(boss.InName);
            }
        }

        if (null != bossDmg) {
            // Damage of 1234567 reads "1,234,567".
            bossDmg.text = raid.beforeDamage.ToString("#,##0");
        }

        if (null != bossTime) {
            System.TimeSpan ts = Helper_Guild.ConvertToTimeSpan(raid.beforePlaySeconds);
            // Minutes come from TotalMinutes and do not wrap at 60, so 75 min 5 s reads "75:05".
            bossTime.text = string.Format("{0:00}:{1:00}", (int)ts.TotalMinutes, ts.Seconds);
        }
    }

    private void OnDisable() {
        ToggleGroupUI.eventClickToggle -= OnClickToggle;
        GuildRaidMgr.eventUpdateMemberRankList -= UpdateGuildMemberRank;
        GuildRaidMgr.eventUpdateGuildRankList -= UpdateGuildRank;
    }

    private void UpdateGuildMemberRank(List<DefGRaidMemberRankInfo> _infoList) {
        // The event's list itself is kept, not a copy. The callback is bound again before the
        // scroll view is sized, so rows fill from this list.
        memberRankList = _infoList;
        if (null != scrollContent_Member) {
            scrollContent_Member.eventItemUpdate = OnUpdateMemberRankSlot;
            scrollContent_Member.TryListUpdate(memberRankList.Count);
        }
    }

    private void OnUpdateMemberRankSlot(int itemIdx, GuildRaidGuildMemberRankListItem _instance) {
        if (null == memberRankList || memberRankList.Count <= 0)
            return;

        if (itemIdx >= 0 && itemIdx < memberRankList.Count) {
            _instance.Init(itemIdx, memberRankList[itemIdx]);
        }
    }

    private void UpdateGuildRank(List<DefGRaidGuildRankInfo> _infoList) {
        guildRankList = _infoList;
        if (null != scrollContent_Guild) {
            scrollContent_Guild.eventItemUpdate = OnUpdateGuildRankSlot;
            scrollContent_Guild.TryListUpdate(guildRankList.Count);
        }
    }

    private void OnUpdateGuildRankSlot(int itemIdx, GuildRaidGuildRankListItem _instance) {
        if (null == guildRankList || guildRankList.Count <= 0)
            return;

        if (itemIdx >= 0 && itemIdx < guildRankList.Count) {
            _instance.Init(itemIdx, guildRankList[itemIdx]);
        }
    }

    private void OnChangeToggle(int _index) {
        // An index at or past the panel count leaves every panel as it is; a negative index hides
        // them all.
        if (null != toggleObject && toggleObject.Count > _index) {
            for (int i = 0, count = toggleObject.Count; i < count; i++) {
                UIMgr.SetActive(toggleObject[i], _index == i);
            }
        }
    }

    /// <summary>
    /// Stages 1 to 4 use MapID1, 5 to 8 use MapID2 and 9 to 12 use MapID3, so step 6 gives MapID2;
    /// any other stage gives 0.
    /// </summary>
    private int GetRaidMapID(GDS_ClientDefine.GDS_GuildRaidBoss _dbGuildRaidBoss, int _iStage) {

        switch (_iStage) {
            case 1:
            case 2:
            case 3:
            case 4:
                return _dbGuildRaidBoss.MapID1;
            case 5:
            case 6:
            case 7:
            case 8:
                return _dbGuildRaidBoss.MapID2;
            case 9:
            case 10:
            case 11:
            case 12:
                return _dbGuildRaidBoss.MapID3;
        }

        return 0;
    }
}
