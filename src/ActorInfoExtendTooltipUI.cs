/*
 * Extends the hero tooltip to show another player's hero: a title with the owner's team level and
 * name, awakening skill slots and rune slots. InitBattleActorData stores the owner data and runs
 * the base Init with the hero's awakening, rune and accessory arrays. It then clears the awakening
 * and rune slots and refills them from the same BattleActorData. TooltipOpen and TooltipClose only
 * toggle the GameObject.
 */
using UnityEngine;
using UnityEngine.UI;

using System.Collections.Generic;

public class ActorInfoExtendTooltipUI : ActorInfoTooltipUI
{
    public Text TitleText;

    public LobbyAwakeSkillSlotGroup AwakeSkillSlotGroup;
    public HeroRuneSlot[] runeSlotArray;
    public List<AbilityPreviewUI> abil_preview = null;

    public List<AbilityRuneSetUI> abilityRuneUI = null;
    public SubHeroRuneSlotGroup   subheroruneslot;


    private string      userName    = string.Empty;
    private BattleActorData battleActor;
    private int         TeamLevel   = 0;
    
    private void ClearAwake()
    {
        if (null != AwakeSkillSlotGroup)
        {
            // Slots 0 to 4 are emptied, so no awakening skill from an earlier hero stays on
            // screen.
            for (int i = 0; i < 5; i++)
            {
                AwakeSkillSlotGroup.SetSkillSlot(i, null, false, 0);
            }
        }
    }

    private void SetEquipSlot(RuneAbilityInfo _ability_info, GDS_ClientDefine.GDS_Rune _rune_script)
    {
        // Only slots 0 to 3 are filled, and a rune with any other slot index is skipped.
        if (_ability_info.runeSlotIndex < 0 || 4 <= _ability_info.runeSlotIndex)
      {
            return;
        }

        if (null != runeSlotArray[_ability_info.runeSlotIndex])
        {
            runeSlotArray[_ability_info.runeSlotIndex].Init(_ability_info, _rune_script);
        }
    }

    private void CloseEquipSlot()
    {
        int maxCount = runeSlotArray.Length;
        for (int i = 0; i < maxCount; i++)
        {
            runeSlotArray[i].Clear();
        }
    }

    public void TooltipOpen()
    {
        gameObject.SetActive(true);
    }

    public void TooltipClose()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Another player's hero with its owner: stats, skills, awake skills and equipped runes.
    /// </summary>
    public void InitBattleActorData(string _user_name, int _team_level, BattleActorData _data)
    {
        userName    = _user_name;
        TeamLevel   = _team_level;
        battleActor = _data;

        GDS_ClientDefine.GDS_Actor actor_script = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Actor>(_data.actorID);
        // Without a sheet row for the hero nothing is drawn, though the owner fields above have
        // already been replaced.
        if (null == actor_script)
        {
            return;
        }

        if (null != TitleText)
        {
            TitleText.text = string.Format("Lv.{0} {1}", TeamLevel, userName);
        }

        // The base Init overload called next does not assign the transcendence fields, so they are
        // set here first for the card, skills and stats it builds.
        _transCount = _data.transCount;
        _transLevel = _data.transLevel;
        Init(actor_script, _data.actorLevel, _data.awakeLevel, _data.GetAwakeArray(), _data.GetRuneArray(), _data.GetAccessoryArray(), _data.leaderSkill);

        ClearAwake();
        if (null != AwakeSkillSlotGroup && null != _data.awakeSkillList && null != _data.awakeSkillGradeList)
        {
            AwakeSkillSlotGroup.Init(_data.awakeSkillList.ToArray(), _data.awakeLevel, _data.awakeSkillGradeList.ToArray());
        }

        CloseEquipSlot();
        if (null != _data.equipRuneList)
        {
            // Each rune is placed by its own runeSlotIndex, not by its position in the list.
            for (int i = 0; i < _data.equipRuneList.Count; i++)
            {
                RuneAbilityInfo ability_info = _data.equipRuneList[i];
                if (null != ability_info)
                {
                    SetEquipSlot(ability_info, GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Rune>(ability_info.RuneID));
                }
            }
        }
    }
}
