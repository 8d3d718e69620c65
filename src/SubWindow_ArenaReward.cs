/*
 * Weekly arena reward pop-up. Callers fill the static data with map type, grade and reward list
 * before opening. On open, the title key follows the map type, the grade is shown and the rewards
 * fill the group's slots; on close the data is cleared.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ProtoDefine.GameProtocol;


public class SubWindow_ArenaReward : SubWindow
{
    /// <summary>
    /// A struct held in a static field, so SetData and Clear must be called on data itself; calling
    /// them on a copy changes only the copy.
    /// </summary>
    public struct ArenaRewardData
    {
        public GDE_MapType mapType;
        public int grade;
        public List<DefReward> rewardList;

        public void SetData(GDE_MapType _map_type, int _grade, List<DefReward> _rewards)
        {
            mapType = _map_type;
            grade   = _grade;
            rewardList = _rewards;
        }

        public void Clear()
        {
            mapType = GDE_MapType.None;
            grade   = 0;
            rewardList = null;
        }
    }

    public ArenaGradeUI gradeUI;
    public LocalizeString titleText;
    public RewardGroup rewardGroup;

    public static ArenaRewardData data = new ArenaRewardData();

    protected override SubWindowType GetWindowType()
    {
        return SubWindowType.arenaReward;
    }

    protected override void InitWindow()
    {
    }

    protected override IEnumerator OnProcess_Open()
    {
        if(null != titleText)
        {
            string key = string.Empty;
            // Map types without a case leave the key empty.
            switch(data.mapType)
            {
                case GDE_MapType.Arena: key = "ui_arena_weekly_reward"; break;
                case GDE_MapType.ArenaMinor: key = "ui_minorarena_weekly_reward"; break;
                case GDE_MapType.TeamArena: key = "ui_teamarena_weekly_reward"; break;
                case GDE_MapType.ArenaWorld: key = "mail_worldarena"; break;
            }
            titleText.SetLocaleKey(key);
        }

        if(null != gradeUI)
        {
            gradeUI.SetGrade(data.grade);
        }

        SetReward();

        yield return null;
    }

    protected override IEnumerator OnProcess_Close()
    {
        // Cleared on close, so the next open starts from an empty type, grade 0 and no rewards.
        data.Clear();

        yield return null;
    }

    private void SetReward()
    {
        if(null != data.rewardList &&
            0 < data.rewardList.Count)
        {
            DefReward reward;
            for(int size = data.rewardList.Count, i = 0; i < size; ++i)
            {
                reward = data.rewardList[i];
                // Rewards beyond the group's slot count are dropped: 6 rewards in 4 slots show
                // only the first 4.
                if(null != reward &&
                    i < rewardGroup.rewardList.Count)
                {
                    // param is cast to int and passed as the reward's third value.
                    Helper_Item.SetReward(rewardGroup, i, (GDE_RewardType)reward.type, reward.value, (int)reward.param, true);
                }
            }
        }
    }
}
