/*
 * Shows the runes equipped on another player's hero, one tooltip slot per rune position. SetRune
 * puts a rune in the slot named by its slot index, and Clear empties every slot before hiding the
 * view.
 */
using UnityEngine;
using System.Collections.Generic;

//----------------------------------------------------------------------
// desc:  장착 룬 리스트 - 룬 목록
//----------------------------------------------------------------------
public class OtherPlayerRuneView : MonoBehaviour
{
    public List<RuneTooltipSlotUI> runeList = null;
    public List<AbilityRuneSetUI> abilityRuneSetList = null;

    //------------------------------------------------------------------
    public void Clear()
    {
        this.ClearRune();
        this.gameObject.SetActive(false);
    }

    //------------------------------------------------------------------------
    void SetRune(RuneAbilityInfo _data)
    {
        // Null runes are ignored.
        if (_data == null)
        {
            return;
        }

        if (null != this.runeList)
        {
            int _rune_position = _data.runeSlotIndex;
            // Slot indexes outside the list are dropped: with five slots, index 6 shows nothing.
            if( 0 <= _rune_position && _rune_position < this.runeList.Count)
            {
                RuneTooltipSlotUI _ui = this.runeList[_rune_position];
                if (null != _ui)
                {
                    _ui.SetData(_data);
                }
            }
        }
    }

    //------------------------------------------------------------------------
    void ClearRune()
    {
        if (null == this.runeList)
        {
            return;
        }

        int _rune_slot_max_count = this.runeList.Count;
        for (int i = 0; i < _rune_slot_max_count; ++i)
        {
            RuneTooltipSlotUI _ui = this.runeList[i];
            // Empty entries in the list are skipped.
            if (null != _ui)
            {
                _ui.Clear();
            }
        }
    }
}
