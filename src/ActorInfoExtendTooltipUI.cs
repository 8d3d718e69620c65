using UnityEngine;
using UnityEngine.UI;

using System.Collections.Generic;

/// <summary>
/// Extended tooltip that adds title, awake skills, rune slots and rune set panels to the base actor
/// tooltip.
/// </summary>
public class ActorInfoExtendTooltipUI : ActorInfoTooltipUI
{
    public Text TitleText;

    public LobbyAwakeSkillSlotGroup AwakeSkillSlotGroup;
    public HeroRuneSlot[] runeSlotArray;
    public List<AbilityPreviewUI> abil_preview = null;

    public List<AbilityRuneSetUI> abilityRuneUI = null;
    public SubHeroRuneSlotGroup   subheroruneslot;


    private string      userName    = string.Empty;
    private BattleActorData battleActor = null;
    private int         TeamLevel   = 0;
    
    private void ClearAwake()
    {
        if (null != AwakeSkillSlotGroup)
        {
            // Empties awake skill slots 0 to 4; the count is fixed at five here, not read from the
            // group.
            for (int i = 0; i < 5; i++)
            {
                AwakeSkillSlotGroup.SetSkillSlot(i, null, false);
            }
        }
    }

    private void SetEquipSlot(RuneAbilityInfo _ability_info, GDS_ClientDefine.GDS_Rune _rune_script)
    {
        // Only rune slot indices 0 to 3 are accepted; anything else is dropped without error,
        // which also keeps it inside a four-entry array.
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
            // Every entry is dereferenced without a null check, unlike SetEquipSlot.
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
}
