/*
 * Shows the guild's current raid boss from the raid manager: portrait, level and localized name,
 * HP bar and text, and its skills. Each widget is optional and is skipped when unassigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class GuildRaidBossInfoUI : MonoBehaviour
{
    public UIAssetIcon BossImg;
    public Text BossNameTxt;
    public Image BossHpGauge;
    public Text BossHpGaugeTxt;

    public LobbySkillSlotGroup SkillGroup;

    /// <summary>
    /// Shows the boss the guild fights now; with no boss (between seasons) nothing changes.
    /// </summary>
    public void Init()
    {
        GuildRaidBossInfo info = GuildRaidMgr.Instance.curBossInfo;
        if (null == info.boss)
        {
            return;
        }

        if (null != BossImg)
        {
            BossImg.LoadActorIcon(info.boss.ID, false);
        }

        if (null != BossNameTxt)
        {
            BossNameTxt.text = string.Format("Lv.{0} {1}", info.bossLv, LocalizeMgr.GetLocalizeString(info.boss.InName));
        }

        if (null != BossHpGauge)
        {
            // A max HP of zero leaves the bar empty instead of dividing by zero; 300 of 1200 HP
            // gives a fill of 0.25.
            BossHpGauge.fillAmount = (0 < info.bossMaxHP) ? (float)info.bossHP / info.bossMaxHP : 0f;
        }

        if (null != BossHpGaugeTxt)
        {
            BossHpGaugeTxt.text = string.Format("{0}/{1}", info.bossHP, info.bossMaxHP);
        }

        if (null != SkillGroup)
        {
            // The skill group takes actor data, so a fresh one is built from the boss's sheet row
            // on each call.
            ActorData boss_data = new ActorData();
            boss_data.InitData(0, info.boss, 0, 0, 0, 0, false);
            SkillGroup.Init(boss_data);
        }
    }
}
