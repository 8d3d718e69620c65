/*
 * Recommended-players panel. Init reads the manager's recommendation list, shows the empty-state
 * object when the list is empty, and sizes the scroll content, whose rows are filled through a
 * callback. A request by typed name goes through the same manager call as the rows, with 0 as the
 * id. While enabled, the panel rebuilds whenever the manager raises its recommendation event.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public partial class RecommendFriendUI : MonoBehaviour
{    
    public Text friendName;
    public ScrollContent_FriendInfo scrollContent;
    public GameObject emptyTextObject;        // 목록이 없을때 보이는 오브젝트

    List<FriendData> _friendDataList;

    //============================================================
    //목록 갱신
    //============================================================
    void Init()
    {
        _friendDataList = FriendDataMgr.Instance.recommandFriendList;
        int count = _friendDataList.Count;

        // Shown only when there are no recommendations.
        UIMgr.SetActive(emptyTextObject, 0 == count);

        if(null != scrollContent)
        {
            scrollContent.TryListUpdate(count);
        }
    }

    //============================================================
    //이름으로 친구 신청
    //============================================================
    public void OnClickRequest()
    {
        // A missing field or empty text sends nothing.
        if(null != friendName && false == string.IsNullOrEmpty(friendName.text))
        {
            // Passes 0 as the id with the typed name, whereas rows pass the player's real id and
            // nickname.
            FriendDataMgr.Instance.TryFriendRequest(0, friendName.text);
        }
    }

        #region 스크롤 

    //============================================================
    //스크롤(return)
    //============================================================
        void OnScrollUpdateFriendListItem(int _item_index , FriendInfo _instance)
        {
            // Indices at or past Count leave the row unchanged.
            if(null != _friendDataList && 0 < _friendDataList.Count && _item_index < _friendDataList.Count)
            {
                _instance.Init(_friendDataList[_item_index]);                
            }
        }
        #endregion 스크롤

    //============================================================
    //추천 목록 return
    //============================================================
    void OnChangedRecommandFriendList()
    { 
        Init();    
    }

    #region MonoBehaviour    
    //============================================================
    //OnEnable
    //============================================================
    void OnEnable()
    {
        // Builds from current data before subscribing; the handler is removed in OnDisable.
        Init();
        FriendDataMgr.eventChangedRecommandFriendList += OnChangedRecommandFriendList;
    }
    //============================================================
    //OnDisable
    //============================================================
    void OnDisable()
    {
        FriendDataMgr.eventChangedRecommandFriendList -= OnChangedRecommandFriendList;
    }
    //============================================================
    //Awake
    //============================================================
    void Awake()
    {
        if(null != scrollContent)
        {
            // Set in Awake so the callback exists before OnEnable calls TryListUpdate.
            scrollContent.eventItemUpdate = OnScrollUpdateFriendListItem;
        }
    }

    #endregion MonoBehaviour
}
