/*
 * Panel with the name, combat power, dialog and story texts of another player's hero. Clear hides
 * the panel, IsOpen reports whether it is shown, and each setter writes only when its text is
 * assigned.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System;

//------------------------------------------------------------
// 세부사항(영웅 - 속성, 스킬효과) 이다.
//------------------------------------------------------------
public class OtherPlayerActorDetail : MonoBehaviour
{
	// UI 데이터.
    public Text textActorName = null;
    public Text textCombatPower = null;
    public Text textDialog = null;
    public Text textStory = null;
    public List<AbilityPreviewUI> abil_preview = null;

    //--------------------------------------------------------
    public void Clear()
    {
        this.gameObject.SetActive(false);
    }

    //--------------------------------------------------------
    public bool IsOpen()
    {
        return (this.gameObject.activeSelf);
    }

    //--------------------------------------------------------
    void SetActorName( string _actor_name)
    {
        if( null != this.textActorName)
        {
            this.textActorName.text = _actor_name;
        }
    }

    //--------------------------------------------------------
    void SetCombatPower(GDS_ClientDefine.GDS_Actor _script, int _actor_level, AwakeInfo[] awake_info_array, RuneAbilityInfo[] equip_rune_info_array, AccessoryAbilityInfo[] equip_accessory_info_array)
    {
        if (null != this.textCombatPower)
        {
			// Levels above GameDB.ActorMaxLevel count as extra levels; at or below the cap there
			// are none.
			int next_level = 0;
			if (GameDB.ActorMaxLevel < _actor_level) {
				next_level = _actor_level - GameDB.ActorMaxLevel;
			}

			int transcendenceCount = 0;
			if (next_level > 0) {
				// One transcendence is counted from the first extra level, plus one more for each
				// further two: 1 extra level gives 1, 2 or 3 give 2, and 4 gives 3. The count is
				// then capped at GameDB.MaxTranscendenceCount.
				transcendenceCount = (next_level / 2) + 1;
			}
			if (transcendenceCount > GameDB.MaxTranscendenceCount) transcendenceCount = GameDB.MaxTranscendenceCount;

            // The combat power is cast to int before it goes through the goods formatter.
            int powerValue = (int)GameCalculation.GetCombatPower(_script, _actor_level, next_level, transcendenceCount, awake_info_array, equip_rune_info_array, equip_accessory_info_array);
			this.textCombatPower.text = Helper_Account.ConvertGoodsNumber(powerValue);

			// Rich text is turned on only when the formatted text contains the word color, so
			// plain numbers are not parsed as markup.
			if (this.textCombatPower.text.Contains("color") == true)
			{
				this.textCombatPower.supportRichText = true;
			}
			else
			{
				this.textCombatPower.supportRichText = false;
			}
		}

        return;
    }
}
