/*
 * Flattens server reward data into one struct: reward type, value, a parameter, an ability list
 * and a creation type. It can be built from raw fields, a drop entry or a reward entry. A null
 * entry gives type None, zeros, no abilities and Default creation.
 */
using System.Collections.Generic;

using ProtoDefine.GameProtocol;

public struct BattleRewardInfo
{
    public GDE_RewardType               rewardType;
    public int                          value;
    public ulong                        param;
    public List<DefAbility>             abilityList;
    public RewardCreateType             createType;

    public BattleRewardInfo(int _reward_type, int _value, ulong _param, List<DefAbility> _ability_list)
    {
        // The int is cast to the enum without a range check, so an unknown number becomes an
        // unnamed GDE_RewardType value.
        this.rewardType     = (GDE_RewardType)_reward_type;
        this.value          = _value;
        this.param          = _param;
        // The list reference is stored, not copied, so later changes to that list show through
        // this struct.
        this.abilityList    = _ability_list;
        this.createType     = RewardCreateType.Default;
    }

    public BattleRewardInfo(DefDrop _drop_data)
    {
        if (_drop_data != null)
        {
            this.rewardType     = (GDE_RewardType)_drop_data.type;
            this.value          = _drop_data.value;
            // A drop carries no parameter or abilities, so these are set to 0 and null.
            this.param          = 0;
            this.abilityList    = null;
            this.createType     = RewardCreateType.Default;
        }
        else
        {
            this.rewardType     = GDE_RewardType.None;
            this.value          = 0;
            this.param          = 0;
            this.abilityList    = null;
            this.createType     = RewardCreateType.Default;
        }
    }
    public BattleRewardInfo(DefReward _reward_data)
    {
        if (_reward_data != null)
        {
            this.rewardType     = (GDE_RewardType)_reward_data.type;
            this.value          = _reward_data.value;
            this.param          = _reward_data.param;
            this.abilityList    = _reward_data.abilitys;
            this.createType     = (RewardCreateType)_reward_data.createType;
        }
        else
        {
            this.rewardType     = GDE_RewardType.None;
            this.value          = 0;
            this.param          = 0;
            this.abilityList    = null;
            this.createType     = RewardCreateType.Default;
        }
    }
}
