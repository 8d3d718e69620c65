using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

public partial class TempleSpecialSummonList : SubWindow
{
    /// <summary>
    /// The flag is static and read when the window opens; closing resets it, so it affects only the
    /// next open.
    /// </summary>
    public static bool UpdateList = false; //true 변경된 카드만 보여주기

    public GameObject summonListObject;
    public GameObject updateListObject;

    public List<ActorCardSlotUI> specialSummonList;
    public List<ActorCardSlotUI> updateSummonList;
    protected override SubWindowType GetWindowType() { return SubWindowType.specialScrollActorList; }
    protected override void InitWindow()
    {
       
    }
    /// <summary>
    /// The visible list is chosen before Init runs, so Init works against the list that is shown.
    /// </summary>
    protected override IEnumerator OnProcess_Open()
    {
         
        SetActiveList();
        Init();
        yield return null;
    }

    protected override IEnumerator OnProcess_Close()
    {
        UpdateList = false;
        yield return null;
    }

    /// <summary>
    /// Exactly one of the two lists is active, depending on UpdateList.
    /// </summary>
    private void SetActiveList()
    {
        if(null != summonListObject)
        {
            UIMgr.SetActive(summonListObject, !UpdateList);
        }
        if (null != updateListObject)
        {
            UIMgr.SetActive(updateListObject, UpdateList);
        }
    }
    private void OnEnable()
    {
        TouchSlotUI.eventClick += OnTouchSlot;
    }

    private void OnDisable()
    {
        TouchSlotUI.eventClick -= OnTouchSlot;
    }

}
