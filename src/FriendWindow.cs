/*
 * Friend window with three tabs: list, add and received requests. Opening subscribes to toggle
 * clicks, asks for the friend list, and waits each frame until the network manager stops reporting
 * a request. After a short pause it selects tab 0. A click on this window's toggle group hides all
 * tabs and shows the one matching the FriendCategory index; that tab's OnEnable then loads its own
 * data. Closing removes the toggle handler.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class FriendWindow : MainWindow
{   
    public FriendListUI     friendListUI;   // 친구 목록
    public FriendAddUI      friendAddUI;    // 친구 추가
    public FriendRequestedUI friendReqUI;    // 받은 친구 요청
    public GameObject       friendReqNewImage;  // new 이미지
    public ToggleGroupUI    toggleGroup;


    protected override WindowType GetWindowType()
    {
        return WindowType.friend;
    }

    protected override void InitWindow()
    {
    }

    protected override IEnumerator OnProcess_Open()
    {    
        // Subscribed before SetDefaultToggleIndex below, so a click event it raises reaches
        // OnClickToggle.
        ToggleGroupUI.eventClickToggle += OnClickToggle;

        // Friend data finishes loading first, so the first tab opens on loaded data.
        FriendDataMgr.Instance.TryFriendList();
        // Polls once per frame with no time limit. The default tab is selected only after this
        // flag clears.
        while (NetworkMgr.GetInstance().isRequestingStatus())
        {
            yield return null;
        }

        // Gives the window time to settle before the default tab builds its content.
        yield return new WaitForSeconds(0.4f);

        if(null != toggleGroup)
        {
            toggleGroup.SetDefaultToggleIndex(0);
        }
    }

    protected override IEnumerator OnProcess_Close()
    {
        ToggleGroupUI.eventClickToggle -= OnClickToggle;
        yield return null;
    }

    #region 버튼 이벤트

    void SetActiveNewImage(bool _active)
    {
        UIMgr.SetActive(friendReqNewImage, _active);
    }

    //============================================================
    //탭 토글버튼 클릭시
    //============================================================
    void OnClickToggle(int _prev_index, int _cur_index ,ToggleGroupUI _groupUI)
    {
        // eventClickToggle is static and shared by every ToggleGroupUI, so clicks from other
        // groups are ignored here.
        if (_groupUI != toggleGroup)
            return;

        // Hiding everything first leaves exactly one tab active. Activating a tab runs its
        // OnEnable, which rebuilds it.
        SetActiveAllClose();

        // An index with no matching case leaves all three tabs hidden.
        switch((FriendCategory)_cur_index)
        {
            case FriendCategory.friendList:
                if(null != friendListUI)
                {
                    UIMgr.SetActive(friendListUI.gameObject, true);                    
                }                
                break;

            case FriendCategory.friendAdd:
                if(null != friendAddUI)
                {
                    UIMgr.SetActive(friendAddUI.gameObject, true);                    
                }
                break;

            case FriendCategory.friendReq:
                if(null != friendReqUI)
                {
                    UIMgr.SetActive(friendReqUI.gameObject, true);                    
                }       
                break;
        }        
    }
    #endregion 버튼 이벤트


    void SetActiveAllClose()
    {
        if(null != friendListUI)
        {
            UIMgr.SetActive(friendListUI.gameObject, false);
        }
        if(null != friendAddUI)
        {
            UIMgr.SetActive(friendAddUI.gameObject, false);
        }
        if(null != friendReqUI)
        {
            UIMgr.SetActive(friendReqUI.gameObject, false);
        }

       
    }
}
