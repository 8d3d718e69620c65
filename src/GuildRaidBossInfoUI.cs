using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Inspector references for the current boss's portrait, name, HP gauge and skills.
/// </summary>
public class GuildRaidBossInfoUI : MonoBehaviour
{
    public UIAssetIcon BossImg;
    public Text BossNameTxt;
    public Image BossHpGauge;
    public Text BossHpGaugeTxt;

    public LobbySkillSlotGroup SkillGroup;
}
