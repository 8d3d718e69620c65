/*
 * Shows one hero's card, skills, leader skill and stats in a tooltip. Each of the three Init
 * overloads stores the hero's script and levels in the protected fields. It then calls
 * SetActorData, SetSkill, the matching SetText overload and SetLeaderSkill, and these read the
 * fields just stored. The SetText overloads wrap their reads in a LobbyActorSimulator Begin/End
 * pair and turn combat power into text.
 */
using UnityEngine;
using UnityEngine.UI;

using System.Collections.Generic;

public partial class ActorInfoTooltipUI : MonoBehaviour
{
    public ActorCardSlotUI      actorCardUI;

    public Text                 powerText;
    public Text                 attackText;
    public Text                 magicText;
    public Text                 hpText;
    public Text                 defaenseText;
    public Text                 resistText;

    public LobbySkillSlotGroup  skillSlotGroup;

    public LeaderSkillUI        leaderSkillUI;
    public List<AbilityPreviewUI>  HeroAbilList;

    /// <summary>
    /// These fields are shared by every setter below, and each Init fills them before calling the
    /// setters.
    /// </summary>
    protected GDS_ClientDefine.GDS_Actor _actorScript;
    protected int                        _actorLevel;
    protected int                        _transLevel;
    protected int                        _awakeLevel;
    protected int                        _leaderSkill;
    protected int                        _transCount;

    

    /// <summary>
    /// Enemy form: the card is drawn as an enemy, the stats are scaled by the six ratios, and
    /// _isSpecialBoss is passed on to the power text.
    /// </summary>
    public void Init(GDS_ClientDefine.GDS_Actor _actor_script, int _level, int _awake_level, float _ratio_attack, float _ratio_magic, float _ratio_hp, float _ratio_energy_regen, float _ratio_defense, float _ratio_resist, bool _isSpecialBoss = false, int _leaderSkillID = 0, int _trans_count = 0)
    {
        _actorScript    = _actor_script;
        _actorLevel     = _level;
        _awakeLevel     = _awake_level;
        _leaderSkill    = _leaderSkillID;
        _transCount     = _trans_count;
        _transLevel     = Helper_Actor.GetTransLevel(_trans_count, _level);

        SetActorData(true);
        SetSkill();
        SetText(_ratio_attack, _ratio_magic, _ratio_hp, _ratio_energy_regen, _ratio_defense, _ratio_resist, _isSpecialBoss);

        // The leader skill shown always equals the script's own, because the ternary picks
        // _leaderSkill only when it matches that value. With a script skill of 501, a _leaderSkill
        // of 0 shows 501 inactive, and any non-zero value shows 501 active. A script without a
        // leader skill passes 0.
        int active_skill = 0;
        if (_actorScript.LeaderSkill != 0)
        {
            active_skill = (_leaderSkill == _actor_script.LeaderSkill) ? _leaderSkill: _actorScript.LeaderSkill;
        }

        SetLeaderSkill(active_skill, (_leaderSkill == 0) ? false : true);
    }

    /// <summary>
    /// Plain form without equipment: SetText runs with every ratio at 0, which also fills the five
    /// stat texts.
    /// </summary>
    public void Init(GDS_ClientDefine.GDS_Actor _actor_script, int _level, int _awake_level, int _leaderSkillID = 0, int _trans_count = 0)
    {
        _actorScript    = _actor_script;
        _actorLevel     = _level;
        _awakeLevel     = _awake_level;
        _leaderSkill    = _leaderSkillID;
        _transCount     = _trans_count;
        _transLevel     = Helper_Actor.GetTransLevel(_trans_count, _level);

        SetActorData();
        SetSkill();
        SetText();

        int active_skill = 0;
        if (_actorScript.LeaderSkill != 0)
        {
            active_skill = (_leaderSkill == _actor_script.LeaderSkill) ? _leaderSkill : _actorScript.LeaderSkill;
        }

        SetLeaderSkill(active_skill, (_leaderSkill == 0) ? false : true);
    }

    /// <summary>
    /// Unlike the other overloads, this one does not set _transCount or _transLevel, so they keep
    /// whatever was last assigned and callers set them beforehand.
    /// </summary>
    public void Init(GDS_ClientDefine.GDS_Actor _actor_script, int _level, int _awake_level, AwakeInfo[] _awakeInfos, RuneAbilityInfo[] _abilityInfos, AccessoryAbilityInfo[] _accessoryAbilityInfos, int _leaderSkillID= 0, Actor _actor = null)
    {
        _actorScript    = _actor_script;
        _actorLevel     = _level;
        _awakeLevel     = _awake_level;
        _leaderSkill    = _leaderSkillID;

        SetActorData();
        SetSkill();

        // A valid live Actor supplies its own status for the power and the detail view. Otherwise
        // both are worked out from the given arrays.
        if (null != _actor && _actor.IsValidActor())
        {
            SetText(_actor);
        }
        else
        {
            SetText(_awakeInfos, _abilityInfos, _accessoryAbilityInfos);
        }

        int active_skill = 0;
        if (_actorScript.LeaderSkill != 0)
        {
            active_skill = (_leaderSkill == _actor_script.LeaderSkill) ? _leaderSkill : _actorScript.LeaderSkill;
        }

        SetLeaderSkill(active_skill, (_leaderSkill == 0) ? false : true);
    }

    //-------------------------------------------------------------------------------------------------
    protected void SetActorData(bool _isEnemy = false)
    {
        if (null != actorCardUI)
        {
            // The card gets the stored level with the script's LevelMax as its cap, plus the
            // transcendence count and awakening level.
            actorCardUI.Init(_actorScript, _actorLevel, _actorScript.LevelMax, _transCount, 0, _awakeLevel, _isEnemy);
        }
    }

    protected void SetSkill()
    {
        if (null != skillSlotGroup)
        {
            skillSlotGroup.Init(_actorScript, _leaderSkill, _transCount);
        }
    }

    protected void SetText(Actor _actor)
    {
        if (LobbyActorSimulator.Begin(_actorScript, _actorLevel, _actor.transLevel, _actor.transCount, _actor.awake_info_array, _actor.runeAbilityArray, _actor.accessoryAbilityArray))
        {
            // Power comes from the live actor's basic stats, abilities, base abilities and enemy
            // count, and the cast to int drops any fraction.
            int combat_power = (int)GameCalculation.GetCombatPower(_actor.actorStatus.basicStat, _actor.actorAbility.abil, _actor.actorStatus.GetAllBaseAbil(), _actor.GetEnemyCount());
            
            SetPowerText(combat_power);
        }
        LobbyActorSimulator.End();
        // The detail list is filled after End, and only when it has entries.
        if (HeroAbilList != null && 0 < HeroAbilList.Count)
        {
            LobbyActorSimulator.ApplySimulator_ForDetailView(HeroAbilList, _actor);
        }
    }

    /// <summary>
    /// Array form: the simulator is begun with the awakening and rune arrays, and combat power is
    /// computed from the script, the levels and all three arrays.
    /// </summary>
    protected void SetText(AwakeInfo[] awakeInfos, RuneAbilityInfo[] abilityInfos, AccessoryAbilityInfo[] accessoryAbilityInfos)
    {
        if (LobbyActorSimulator.Begin(_actorScript, _actorLevel, _transLevel, _transCount, awakeInfos, abilityInfos, null))
        {
            int combat_power = (int)GameCalculation.GetCombatPower(_actorScript, _actorLevel, _transLevel, _transCount, awakeInfos, abilityInfos, accessoryAbilityInfos);

            SetPowerText(combat_power);
        }
        LobbyActorSimulator.End();
        if (HeroAbilList != null && 0 < HeroAbilList.Count)
        {
            LobbyActorSimulator.ApplySimulator_ForDetailView(HeroAbilList, _actorScript, _actorLevel, _transLevel, _transCount, awakeInfos, abilityInfos, accessoryAbilityInfos);
        }
    }

    /// <summary>
    /// Only this overload writes the attack, magic, HP, defense and resist texts, each read from
    /// the simulator after Begin. The energy regen ratio is passed to Begin and GetCombatPower but
    /// has no text of its own.
    /// </summary>
    protected void SetText(float _ratio_attack = 0.0f, float _ratio_magic = 0.0f, float _ratio_hp = 0, float _ratio_energy_regen = 0.0f, float _ratio_defense = 0.0f, float _ratio_resist = 0.0f, bool _is_special_boss = false)
    {
        if (LobbyActorSimulator.Begin(_actorScript, _actorLevel, _transLevel, _transCount, null, null, null, _ratio_attack, _ratio_magic, _ratio_hp, _ratio_energy_regen, _ratio_defense, _ratio_resist))
        {
            int combat_power = (int)GameCalculation.GetCombatPower(_actorScript, _actorLevel, _transLevel, _transCount, null, null, null, _ratio_attack, _ratio_magic, _ratio_hp, _ratio_energy_regen, _ratio_defense, _ratio_resist);
            
            SetPowerText(combat_power, _is_special_boss);

            if (null != attackText)
            {
                attackText.text      = Helper_Account.ConvertGoodsNumber(LobbyActorSimulator.GetPrevAbility(PreviewAbilType.AttackPower));
                // Rich text is switched on only when the formatted string contains "color", so
                // tagged values render their color.
                attackText.supportRichText = attackText.text.Contains("color");
            }

            if (null != magicText)
            {
                magicText.text       = Helper_Account.ConvertGoodsNumber(LobbyActorSimulator.GetPrevAbility(PreviewAbilType.MagicPower));
                magicText.supportRichText = magicText.text.Contains("color");
            }

            if (null != hpText)
            {
                hpText.text          = Helper_Account.ConvertGoodsNumber(LobbyActorSimulator.GetPrevAbility(PreviewAbilType.MaxHP));
                hpText.supportRichText = hpText.text.Contains("color");
            }

            if (null != defaenseText)
            {
                defaenseText.text    = Helper_Account.ConvertGoodsNumber(LobbyActorSimulator.GetPrevAbility(PreviewAbilType.Defense));
                defaenseText.supportRichText = defaenseText.text.Contains("color");
            }

            if (null != resistText)
            {
                resistText.text      = Helper_Account.ConvertGoodsNumber(LobbyActorSimulator.GetPrevAbility(PreviewAbilType.Resist));
                resistText.supportRichText = resistText.text.Contains("color");
            }
        }
        // End runs even if Begin failed, so each Begin is paired with exactly one End.
        LobbyActorSimulator.End();
    }

    protected void SetLeaderSkill(int _skill_id, bool _isActive = false)
    {
        if (null != leaderSkillUI)
        {
            leaderSkillUI.Init(_skill_id, _isActive);
        }
    }

    /// <summary>
    /// A special boss hides its power behind "???".
    /// </summary>
    protected void SetPowerText(int _combat_power, bool _is_special_boss = false)
    {
        if (null != powerText)
        {
            powerText.text = _is_special_boss ? "???" : Helper_Account.ConvertGoodsNumber(_combat_power);
        }
    }
}
