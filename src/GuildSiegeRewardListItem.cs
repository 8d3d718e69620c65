using UnityEngine;
using UnityEngine.UI;

public partial class GuildSiegeRewardListItem : MonoBehaviour 
{
    public ArenaGradeUI gradeUI;
    public LocalizeString gradeName;
    public Text rank;
    public Text rewardText;
    public Color rankColor;
    public Color gradeColor;

    /// <summary>
    /// Grade icon, name, reward count and minimum rank all come from one grade entry.
    /// </summary>
    public void Init(GDS_ClientDefine.GDS_GuildWarGrade _script)
    {
        if (null != gradeUI)
        {
            gradeUI.SetGrade_Guild(_script.ID);
        }
        if (null != gradeName)
        {
            gradeName.SetLocaleKey(_script.InName);
        }
        if (null != rewardText)
        {
            rewardText.text = _script.RewardCount.ToString();
        }
        // Passes both the minimum rank and the minimum rank percent.
        SetRank(_script.MinRank, _script.MinRankPercent);
    }
}
