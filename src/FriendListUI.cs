/*
 * Friends tab. Init reads the manager's friend list, shows its count and the empty-state object,
 * and enables send-all when at least one friend can receive a point. It then sizes the scroll
 * content, which calls back per row so each MyFriendListItem is filled from the list. While
 * enabled, the tab listens to the manager: a list change reruns Init, while a sort change only
 * turns the arrow. Awake wires the row callback before the first OnEnable builds the list.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public partial class FriendListUI : MonoBehaviour
{
    public Text                     friendCountText;        // 친구 목록 갯수   
    public RotationArrowUpDown      arrow;                  // 화살표
    public GameObject               listCheck;              // Online/Offline 체크 
    public Button                   allPresentBtn;          // 일괄 보내기 버튼        
    public GameObject               emptyTextObject;        // 목록이 없을때 보이는 오브젝트
    public ScrollContent_FriendListItem scrollContent;      // 스크롤 리스트


    List<FriendData>                _friendDataList;        // 목록 데이타 



    //============================================================
    //목록 갱신
    //============================================================
    void Init()
    {
        // Re-read on every Init, so row callbacks index the list the manager currently holds.
        _friendDataList = FriendDataMgr.Instance.friendList;
        int count = _friendDataList.Count;

        if(null != friendCountText)
        {
            friendCountText.text = count.ToString();
        }
        UIMgr.SetActive(emptyTextObject, 0 == count);

        if(null != allPresentBtn)
        {
            // Exists returns true if any friend passes the manager's sendability check. The button
            // is disabled when none do, or when the list is empty.
            allPresentBtn.interactable = _friendDataList.Exists(FriendDataMgr.Instance.IsSendableFriendPoint);
        }

        if(null != scrollContent)
        {
            // Only the count is passed; row contents come from OnScrollUpdateFriendListItem.
            scrollContent.TryListUpdate(count);
        }
    }

    //============================================================
    //일괄 보내기 : 오늘 우정 포인트를 받지 않은 친구 모두
    //============================================================
    public void OnClickAllPresent()
    {
        // Collects the ids of every friend passing the same check as the button. Nothing is sent
        // when none pass, for example when all have been given a point today.
        List<ulong> friendIds = _friendDataList.FindAll(FriendDataMgr.Instance.IsSendableFriendPoint).ConvertAll(_friend => _friend.friendId);
        if(0 < friendIds.Count)
        {
            FriendDataMgr.Instance.TrySendFriendPoint(friendIds);
        }
    }

    //============================================================
    //정렬 : 접속 시간 오름/내림
    //============================================================
    public void OnClickSort()
    {
        // Only asks the manager. The arrow and rows change only in the event handlers below.
        FriendDataMgr.Instance.ChangeSortType();
    }

    #region 스크롤 

    //============================================================
    //스크롤(return)
    //============================================================
    void OnScrollUpdateFriendListItem(int _item_index , MyFriendListItem _instance)
    {
        // An index at or past the list's Count, or an empty list, leaves the row instance
        // unchanged.
        if(null != _friendDataList && 0 < _friendDataList.Count && _item_index < _friendDataList.Count)
        {
            _instance.Init(_friendDataList[_item_index]);                
        }
    }
    #endregion 스크롤


    #region Event

    //============================================================
    //친구 목록 변경 이벤트
    //============================================================
    void OnChangedFriendList()
    { 
        // A full rebuild: count, empty-state object, send-all button and scroll size.
        Init();    
    }
    //============================================================
    //정렬 방식 변경 이벤트
    //============================================================
    void OnChangedSortType(bool _is_up)
    {
        if(null != arrow)
        {
            arrow.SetRotationArrow(_is_up);
        }
    }
    #endregion Event



    #region MonoBehaviour    
    //============================================================
    //OnEnable
    //============================================================
    void OnEnable()
    {
        // Draws from current data before subscribing, so the first build does not wait for an
        // event.
        Init();
        FriendDataMgr.eventChangedSortType    += OnChangedSortType;
        FriendDataMgr.eventChangedFriendList  += OnChangedFriendList;        
    }
    //============================================================
    //OnDisable
    //============================================================
    void OnDisable()
    {
        // Paired with OnEnable. Re-enabling the tab then adds each handler only once, and a hidden
        // tab stops rebuilding.
        FriendDataMgr.eventChangedSortType    -= OnChangedSortType;
        FriendDataMgr.eventChangedFriendList  -= OnChangedFriendList;
    }
    //============================================================
    //Awake
    //============================================================
    void Awake()
    {
        if(null != scrollContent)
        {
            // Assigned with = rather than +=, so the scroll content keeps a single callback. Doing
            // this in Awake sets it before OnEnable's first TryListUpdate.
            scrollContent.eventItemUpdate = OnScrollUpdateFriendListItem;
        }
    }

    #endregion MonoBehaviour
}
