/*
 * Only holds references for the raid boss panel; it has no behaviour of its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class GuildRaidSub_BossInfo : MonoBehaviour
{
    public GuildRaidBossInfoUI InfoUI;
    public GuildRaidBossGroupCell[] BossGroup;
    public GuildRaidAutoSlider AutoSlider;

    public GameObject BreakTime;
    public Text bossTitle;
    public Text bossDesc;
}
