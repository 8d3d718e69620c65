/*
 * Tab of received friend requests. Init reads the manager's received list, shows the total friend
 * count and the request count, and shows the accept-all label only when requests exist. It then
 * sizes the scroll list, whose rows are filled through a callback. Accept-all sends every listed
 * request's id in one manager call. While enabled, the tab rebuilds whenever the manager raises
 * its received-list event.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;


public partial class FriendRequestedUI : MonoBehaviour
{       
    public Text friendCountText;            // 친구 목록 갯수      
    public Text requestFriendCountText;     // 받은 친구 목록 갯수   
    public GameObject acceptTextObj;        // '전체 수락'이라고 되어 있는 Text GameObject


    public ScrollContent_FriendInfo     scrollContent;
    List<FriendData>                    _friendDataList;        

    //============================================================
    //목록 갱신
    //============================================================
    void Init()
    {
        _friendDataList = FriendDataMgr.Instance.receiveFriendList;
        int count = _friendDataList.Count;

        if(null != friendCountText)
        {
            // Shows the size of the friend list, not the request list. It updates only on enable
            // or when the received list changes.
            friendCountText.text = FriendDataMgr.Instance.friendList.Count.ToString();
        }
        if(null != requestFriendCountText)
        {
            requestFriendCountText.text = count.ToString();
        }
        // Only the label is hidden. OnClickAcceptAll itself does nothing on an empty list.
        UIMgr.SetActive(acceptTextObj, 0 < count);

        if(null != scrollContent)
        {
            scrollContent.TryListUpdate(count);
        }
    }

    //============================================================
    //전체 수락
    //============================================================
    public void OnClickAcceptAll()
    {
        if(0 < _friendDataList.Count)
        {
            // ConvertAll maps each request to its friendId, so three pending requests become one
            // call with three ids.
            FriendDataMgr.Instance.TryFriendAccept(_friendDataList.ConvertAll(_friend => _friend.friendId));
        }
    }

    #region 스크롤

    //============================================================
    //스크롤(return)
    //============================================================
    void OnScrollUpdateFriendListItem(int _item_index , FriendInfo _instance)
    {
        // Indices at or past Count leave the row as it is.
        if(null != _friendDataList && 0 < _friendDataList.Count && _item_index < _friendDataList.Count)
        {
            _instance.Init(_friendDataList[_item_index]);                
        }
    }

    #endregion 스크롤




    #region Event
    //============================================================
    //받은 친구 요청 이벤트
    //============================================================
    void OnChangedReceiveFriendList()
    { 
        Init();    
    }
    #endregion Event


    #region  MonoBehaviour    
    //============================================================
    //OnEnable
    //============================================================
    void OnEnable()
    {
        Init();
        // Subscribed after the first Init and removed in OnDisable, so each enable adds the
        // handler once.
        FriendDataMgr.eventChangedReceiveFriendList += OnChangedReceiveFriendList;
    }
    //============================================================
    //OnDisable
    //============================================================
    void OnDisable()
    {
        FriendDataMgr.eventChangedReceiveFriendList -= OnChangedReceiveFriendList;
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
