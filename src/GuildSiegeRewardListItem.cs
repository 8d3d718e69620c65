/*
 * Shows one guild war grade with its badge, name, reward count and the rank bound that earns it.
 * Init fills the widgets from a grade sheet entry and ends with SetRank.
 */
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
    /// A rank bound shows as a place ("10"); otherwise the percent bound ("10%") shows.
    /// </summary>
    void SetRank(int _min_rank, int _min_rank_percent)
    {
        if (null != rank)
        {
            // A MinRank above 0 takes precedence: MinRank 10 shows "10" in rankColor, and MinRank
            // 0 with MinRankPercent 10 shows "10%" in gradeColor.
            bool is_rank = 0 < _min_rank;
            rank.text = is_rank ? _min_rank.ToString() : string.Format("{0}%", _min_rank_percent);
            rank.color = is_rank ? rankColor : gradeColor;
        }
    }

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
        SetRank(_script.MinRank, _script.MinRankPercent);
    }
}
