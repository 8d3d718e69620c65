/*
 * One day of the beginner attendance list, with four alternative layouts in itemTypeArray for one
 * to four rewards. Init hides every layout, then shows only the layout that matches the highest
 * reward pair that is set. That layout fills its own slots through SpecialGiftItemType.Init.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 특별 상점 - 아이템리스트 전체 관리
/// </summary>
public class SpecialGiftListItem : MonoBehaviour
{
    public Animator clearAni;
    public SpecialGiftItemType[] itemTypeArray;

    //-------------------------------------------------------------------------------
    public void Init(GDS_ClientDefine.GDS_Beginner_Check_Attendance _script)
    {
        // This needs exactly four layouts. Any other count leaves the item as it was.
        if (itemTypeArray.Length == 4)
        {
            // Hiding every layout first means that when a reused item gets a row with fewer
            // rewards, at most one layout stays visible.
            CloseAll();
            //만약 아이템이 4개 라면
            if (_script.RewardType4 != GDE_RewardType.None)
            {
                // Pairs are checked from 4 downward, so the highest set pair picks the layout.
                // With RewardType1 and RewardType3 set, layout 2 is shown even though RewardType2
                // is None.
                if (SetItemType(3, _script))
                    return;
            }
            //만약 아이템이 3개 라면
            if (_script.RewardType3 != GDE_RewardType.None)
            {
                if (SetItemType(2, _script))
                    return;
            }
            //만약 아이템이 2개 라면
            if (_script.RewardType2 != GDE_RewardType.None)
            {
                if (SetItemType(1, _script))
                    return;
            }
            //만약 아이템이 1개 라면
            if (_script.RewardType1 != GDE_RewardType.None)
            {
                SetItemType(0, _script);
            }
        }
    }

    //-------------------------------------------------------------------------------
    IEnumerator OnProcess_Ani()
    {
        //장착 표시 완료를 나타내는 Ani
        yield return new WaitForSeconds(0.5f);
        clearAni.enabled = true;
    }

    //-------------------------------------------------------------------------------
    bool SetItemType(int _index, GDS_ClientDefine.GDS_Beginner_Check_Attendance _script)
    {
        // An out-of-range index returns false so Init goes on to the next lower layout. With four
        // layouts, every index from 0 to 3 passes.
        if (0 <= _index && _index < itemTypeArray.Length)
        {
            itemTypeArray[_index].Init(_script);
            return true;
        }
        return false;
    }

    //-------------------------------------------------------------------------------
    void CloseAll()
    {
        for (int i = 0, max = itemTypeArray.Length; i < max; ++i)
        {
            if (null != itemTypeArray[i])
                UIMgr.SetActive(itemTypeArray[i].gameObject, false);
        }
    }

}
