/*
 * Drives the lobby's left and right view buttons, tracking in _lobbyViewPos whether the lobby
 * shows its left, middle or right view, and keeps the hero dungeon icon shown together with the
 * right button. It also shows the event product buttons that have event data, and hides the
 * anniversary shop button when told it is on. OnEnable subscribes seven handlers to static manager
 * events, and OnDisable removes the same seven. OnEnable then starts InitLobbySetting, which
 * decides whether the view buttons appear at all.
 */
#pragma warning disable 1591
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// 로비 UI.
/// </summary>
public partial class LobbyUI : MonoBehaviour
{
    private const float TempVal = 1f;

    public Button lobbyViewLeftButton;                              // lobby 좌측이동 버튼
    public Button lobbyViewRightButton;                             // lobby 우측이동 버튼
    public Button gmEventShopItemButton;                            // 운영자 이벤트 상점 아이템 버튼
    public GameObject goBlindImage;

    public LobbyUI_HeroDungeonIcon heroDungeonIcon = null;

    // 수집 이벤트 표시
    public LobbyUI_CollectionEventAlarm CollectionEventAlarm;

    // 60일차 이벤트 버튼
    public GameObject anniversoryEventShop = null;

    //게임 이벤트 Event 9로 추측 가능
    public List<GameObject> GameEventProductList = null;
    public List<LobbyUI_GameEvent> EventCheckList = null;

    private List<GameEventData> _gameEventList = null;

    // 로비 뷰 자리: -1 왼쪽, 0 가운데, 1 오른쪽
    private int _lobbyViewPos = 0;

    void SetBlindImage(bool isOk)
    {
        if (null == goBlindImage)
            return;

        goBlindImage.SetActive(isOk);
    }

    private IEnumerator InitLobbySetting()
    {
        // Both buttons start hidden; they are shown only when the join tutorial is done and no
        // lobby view is active.
        UIMgr.SetActive(lobbyViewLeftButton, false);
        UIMgr.SetActive(lobbyViewRightButton, false);

        // 버튼이 나중에 보여도 (창이 로비뷰를 가진 채 들어온 로비) 눌리도록 리스너는 늘 단다
        if (lobbyViewLeftButton != null)
        {
            // Listeners are cleared before adding, so enabling the lobby again does not stack a
            // second click handler.
            lobbyViewLeftButton.onClick.RemoveAllListeners();
            lobbyViewLeftButton.onClick.AddListener(() => OnClick_MoveLobbyView(LobbyViewMoveType.Left));
        }

        if (lobbyViewRightButton != null)
        {
            lobbyViewRightButton.onClick.RemoveAllListeners();
            lobbyViewRightButton.onClick.AddListener(() => OnClick_MoveLobbyView(LobbyViewMoveType.Right));
        }

        var joinTutorial = Account.TUTORIAL.Contains(GDEDataConst.TUTORIAL_JOIN);

        //튜토리얼 진행 시
        if (false == joinTutorial)
        {
            yield break;
        }

        var lobby = LobbyMgr.Instance;
        //보고 있는 Active UI가 없다
        if (null == lobby.lobbyViewActiveType)
        {
            if (lobbyViewLeftButton != null)
            {
                lobbyViewLeftButton.gameObject.SetActive(true);
            }

            if (lobbyViewRightButton != null)
            {
                lobbyViewRightButton.gameObject.SetActive(true);
            }

            yield break;
        }
    }

    #region ..override functions..
    void OnEnable()
    {
        // Runs before InitLobbySetting hides the buttons, so the icon follows the right button's
        // state from before this enable.
        SetActiveHeroDungeon();
        // 0 is passed as a shop id the method does not read; the call only refreshes the event
        // product buttons.
        OnBuyGameEventProduct(0);

        LobbyMgr.eventMoveLobbyView += OnEventMoveLobbyView;
        LobbyMgr.eventMoveHeroDungeon += OnEventMoveHeroDungeon;
        FriendDataMgr.eventChangedFriendList += OnChangedFriendList;        // 친구 변경 이벤트 처리
        BattleHandle_HeroDungeon.eventOpenFriendHeroDungeon += OnOpenFriendHeroDungeon;
        LobbyMgr.eventChangedLobbyTheme += OnChangedLobbyTheme;
        ShopMgr.eventRecvShopBuy += OnBuyGameEventProduct;
        ShopMgr.eventAnniversoryEventShop += OnAnniversoryEventShop;

        // The coroutine has no yield other than yield break, so it runs to its end inside this
        // call.
        StartCoroutine(InitLobbySetting());
    }

    void OnDisable()
    {
        LobbyMgr.eventMoveLobbyView -= OnEventMoveLobbyView;
        LobbyMgr.eventMoveHeroDungeon -= OnEventMoveHeroDungeon;
        FriendDataMgr.eventChangedFriendList -= OnChangedFriendList;        // 친구 변경 이벤트 처리
        BattleHandle_HeroDungeon.eventOpenFriendHeroDungeon -= OnOpenFriendHeroDungeon;
        LobbyMgr.eventChangedLobbyTheme -= OnChangedLobbyTheme;
        ShopMgr.eventRecvShopBuy -= OnBuyGameEventProduct;
        ShopMgr.eventAnniversoryEventShop -= OnAnniversoryEventShop;
    }
    #endregion ..override functions..

    void OnOpenFriendHeroDungeon()
    {
        SetActiveHeroDungeon();
    }

    void OnChangedLobbyTheme(LobbyThemeType _theme)
    {
        OnEventMoveLobbyView();
    }

    void SetActiveViewButton(bool _isLeft, bool _isCenter = false)
    {
        var active = false;

        if (null != lobbyViewLeftButton)
        {
            // In the middle both buttons show; otherwise a true _isLeft shows only the left button
            // and false shows only the right one. The hero dungeon icon follows the right button
            // and is initialised each time it is shown.
            active = _isCenter ? true : _isLeft;
            UIMgr.SetActive(lobbyViewLeftButton.gameObject, active);
        }

        if (null != lobbyViewRightButton)
        {
            active = _isCenter ? true : !_isLeft;
            UIMgr.SetActive(lobbyViewRightButton.gameObject, active);

            if (null != heroDungeonIcon)
            {
                UIMgr.SetActive(heroDungeonIcon.gameObject, active);

                if (active)
                {
                    heroDungeonIcon.Init();
                }
            }
        }
    }

    /// <summary>
    /// 좌우 로비 뷰 이동. 가운데서는 양쪽 버튼, 옆에서는 돌아오는 버튼만.
    /// </summary>
    void OnClick_MoveLobbyView(LobbyViewMoveType _move_type)
    {
        // Example: from the middle, Right gives 1 and shows only the left button, the way back;
        // Left then returns to 0 and shows both. Nothing here bounds the position; showing only
        // the return button keeps it between -1 and 1.
        _lobbyViewPos += (LobbyViewMoveType.Left == _move_type) ? -1 : 1;

        if (0 == _lobbyViewPos)
        {
            SetActiveViewButton(false, true);
        }
        else
        {
            SetActiveViewButton(0 < _lobbyViewPos);
        }

        LobbyMgr.Instance.MoveDefaultLobbyView(_move_type);
    }

    // 로비 뷰가 가운데로 돌아옴
    void OnEventMoveLobbyView()
    {
        _lobbyViewPos = 0;
        SetActiveViewButton(false, true);
    }

    // 영웅 던전 아이콘이 로비를 오른쪽 뷰로 옮김
    void OnEventMoveHeroDungeon()
    {
        // Sets the right view directly, whatever the position was, and shows only the left button.
        _lobbyViewPos = 1;
        SetActiveViewButton(true);
    }

    // 친구 영웅 던전 아이콘은 오른쪽 뷰 버튼을 따른다
    void SetActiveHeroDungeon()
    {
        if (null != heroDungeonIcon && null != lobbyViewRightButton)
        {
            UIMgr.SetActive(heroDungeonIcon.gameObject, lobbyViewRightButton.gameObject.activeSelf);
        }
    }

    void OnChangedFriendList()
    {
        SetActiveHeroDungeon();
    }

    // 게임 이벤트 상품 버튼은 이벤트가 있는 것만
    void OnBuyGameEventProduct(int _shop_id)
    {
        if (null == GameEventProductList || null == EventCheckList)
        {
            return;
        }

        // The lists are paired by index up to the shorter one; a button is shown only when its
        // check entry and that entry's GameEventData are both set.
        for (int i = 0; i < GameEventProductList.Count && i < EventCheckList.Count; ++i)
        {
            UIMgr.SetActive(GameEventProductList[i], null != EventCheckList[i] && null != EventCheckList[i].GameEventData);
        }
    }

    public void OnAnniversoryEventShop(bool _is_on)
    {
        if (null != anniversoryEventShop)
        {
            // The button is hidden when the flag is true and shown when it is false.
            UIMgr.SetActive(anniversoryEventShop, !_is_on);
        }
    }
}
