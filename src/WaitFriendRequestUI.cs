/*
 * Panel of friend requests this player has sent. Init reads the manager's sent list, shows its
 * count and, when the list is empty, the empty-state object, and sizes the scroll content. The
 * scroll content then calls back per row to fill it from the list. While enabled, the panel
 * rebuilds whenever the manager raises its sent-list event.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public partial class WaitFriendRequestUI : MonoBehaviour
{   
    public Text friendCountText;            // 친구요청 갯수 
    public ScrollContent_FriendInfo scrollContent;
    public GameObject       emptyTextObject;    // 목록이 없을때 보이는 오브젝트
    List<FriendData>        _friendDataList;

    //============================================================
    //목록 갱신
    //============================================================
    void Init()
    {
        // Re-read on each Init, so row callbacks index the current sent list.
        _friendDataList = FriendDataMgr.Instance.sendFriendList;
        int count = _friendDataList.Count;

        if(null != friendCountText)
        {
            friendCountText.text = count.ToString();
        }
        // Shown only when no requests are pending.
        UIMgr.SetActive(emptyTextObject, 0 == count);

        if(null != scrollContent)
        {
            scrollContent.TryListUpdate(count);
        }
    }

    #region 스크롤 

    //============================================================
    //스크롤(return)
    //============================================================
    void OnScrollUpdateFriendListItem(int _item_index , FriendInfo _instance)
    {
        // An index at or past Count, or an empty list, leaves the row unchanged.
        if(null != _friendDataList && 0 < _friendDataList.Count && _item_index < _friendDataList.Count)
        {
            _instance.Init(_friendDataList[_item_index]);                
        }
    }
    #endregion 스크롤


    void OnChangedSendFriendList()
    { 
        Init();    
    }

    #region  MonoBehaviour    
    //============================================================
    //OnEnable
    //============================================================
    void OnEnable()
    {
        // Builds first, then subscribes; OnDisable removes the handler, so each enable adds it
        // once.
        Init();
        FriendDataMgr.eventChangedSendFriendList += OnChangedSendFriendList;
    }
    //============================================================
    //OnDisable
    //============================================================
    void OnDisable()
    {
        FriendDataMgr.eventChangedSendFriendList -= OnChangedSendFriendList;
    }
    //============================================================
    //Awake
    //============================================================
    void Awake()
    {
        if(null != scrollContent)
        {
            // Assigned in Awake, ahead of the first OnEnable's TryListUpdate, and with = so only
            // one callback is kept.
            scrollContent.eventItemUpdate = OnScrollUpdateFriendListItem;
        }
    }
    #endregion MonoBehaviour
}
