/*
 * Shows a profile popup for a player whose details InitUser stores in static fields, so InitUser
 * must run before the window opens. On open it fills the portrait, level and name, guild, and
 * arena grade. It also subscribes to both friend list events so the friend request button
 * refreshes while open; closing unsubscribes. Its buttons send a friend request or move to that
 * player's lobby.
 */
using System.Collections;

public partial class SubWindow_User : SubWindow
{
  public ActorSlotUI    actorSlot;                // 캐릭터 슬롯
  public UnityEngine.UI.Text     accountText;              // 유저 정보
  public UnityEngine.UI.Text     arenaPointText;           // 아레나 포인트
  public UnityEngine.UI.Text     guildText;                // 길드 텍스트
  public ArenaGradeUI   arenaGrade;               // 아레나 계급
  public UnityEngine.UI.Button       friendReqButton;          // 친구 신청 버튼
  public UnityEngine.UI.Button       otherPlayerButton;        // 다른 유저 보기 버튼
  public UnityEngine.GameObject blockBtnObj;              // 차단하기 버튼 오브젝트
  public UnityEngine.GameObject unblockBtnObj;            // 차단 해제 버튼 오브젝트

  //  data
  static ulong  accountID;
  /// <summary>
  /// These fields are static, so the values persist between openings and are shared by every
  /// instance until the next InitUser call.
  /// </summary>
  static string nickName;
  static string guildName;
  static int    accountLevel;
  static int    profileActorID;
  static int    pvpGrade;

  public static void InitUser( ulong _account_id, string _nick_name, string _guildName, int _level, int _hero_id, int _pvp_grade )
  {
    accountID       = _account_id;
    nickName        = _nick_name;
    guildName       = _guildName;
    // Every " :" is removed from the nickname, so "Name :" becomes "Name"; the guild name is kept
    // as given.
    if (nickName.Contains(" :"))
    {
      nickName = nickName.Replace(" :", string.Empty);
    }
    
    accountLevel    = _level;
    profileActorID  = _hero_id;
    pvpGrade        = _pvp_grade;
  }
  //---------------------------------------------------------------------------------------------------
  protected override SubWindowType GetWindowType()
  {
    return( SubWindowType.user );
  }
  //---------------------------------------------------------------------------------------------------
  protected override void InitWindow()
  {
    return;
  }
  //---------------------------------------------------------------------------------------------------
  protected override IEnumerator OnProcess_Open()
  {
    InitInfo();
    FriendDataMgr.eventChangedFriendList += OnChangedFriendList;
    FriendDataMgr.eventChangedSendFriendList += OnChangedFriendList;

    // This method contains no yield, so the setup above runs as soon as it is called. It then
    // hands back the enumerator from SubWindowTransition.IE_WaitingForWindowClosed.
    return SubWindowTransition.IE_WaitingForWindowClosed( this );
  }
  //---------------------------------------------------------------------------------------------------
  protected override IEnumerator OnProcess_Close()
  {
    FriendDataMgr.eventChangedFriendList -= OnChangedFriendList;
    FriendDataMgr.eventChangedSendFriendList -= OnChangedFriendList;
    yield return null;
  }

  private void OnChangedFriendList()
  {
    InitInfo();
  }

  /// <summary>
  /// Shows the player; a friend request is offered for another player not yet a friend nor asked.
  /// </summary>
  private void InitInfo()
  {
    if( null != actorSlot && null != actorSlot.actorImage )
    {
      actorSlot.actorImage.LoadActorIcon( profileActorID, false );
    }
    if( null != accountText )
    {
      accountText.text = string.Format( "Lv.{0} {1}", accountLevel, nickName );
    }
    if( null != guildText )
    {
      guildText.text = guildName;
    }
    if( null != arenaGrade )
    {
      arenaGrade.SetGrade( pvpGrade );
    }

    // Comparing ids with the local account decides whether this is another player. A pending sent
    // request counts as a friend here, so the button stays disabled after asking.
    bool isOther = AccountMgr.Instance.accountUid != accountID;
    bool isFriend = FriendDataMgr.Instance.friendList.Exists( _friend => _friend.friendId == accountID ) ||
                    FriendDataMgr.Instance.sendFriendList.Exists( _friend => _friend.friendId == accountID );
    if( null != friendReqButton )
    {
      friendReqButton.interactable = isOther && !isFriend;
    }
    if( null != otherPlayerButton )
    {
      otherPlayerButton.interactable = isOther;
    }
  }

  public void OnClickFriendRequest()
  {
    // Sends the request with the id and the cleaned nickname stored by InitUser.
    FriendDataMgr.Instance.TryFriendRequest( accountID, nickName );
  }

  /// <summary>
  /// Visits the player's lobby: its team is asked for and the visit window stands it in the lobby.
  /// </summary>
  public void OnClickOtherPlayer()
  {
    LobbyMgr.Instance.TryOtherPlayerTeam( accountID );
    UIMgr.OpenWindow( WindowType.otherPlayerLobby );
    CloseWindow();
  }
}
