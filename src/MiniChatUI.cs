using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public partial class MiniChatUI : MonoBehaviour, IPointerClickHandler {
  #region Define
  /// <summary>
  /// Only SHOW_TRANS_TIME is used by the scale and move coroutines, so changing the open or close
  /// constant has no effect there.
  /// </summary>
  private const float OPEN_TRANS_TIME   = 0.3f;
  private const float CLOSE_TRANS_TIME  = 0.3f;
  private const float SHOW_TRANS_TIME   = 0.3f;
  private const float SHOW_FIXED_TIME   = 3.0f;

  /// <summary>
  /// These counts are not used in the methods shown.
  /// </summary>
  private const int   CHAT_DATA_BUFFER_COUNT    = 10;
  private const int   CHAT_DATA_LIMIT_COUNT     = 50;
  #endregion

  public RectTransform  BGTransform;
  public RectTransform  contentTransform;

  // - Local
  private ChatElementGroupUI _curElementGroup;

  private bool                          _isOpened;

  // - Field
  private readonly List<ChatData> _chatDataList  = new List<ChatData>();

  // - Coroutine
  private IEnumerator _processShow;

  private float _defaultWidth;
  private float _defaultHegiht;

  /// <summary>
  /// This holds the last chat seen, for spotting a repeated guild notice; it starts as an empty
  /// ChatData so it is never null.
  /// </summary>
  ChatData _chatData = new ChatData();
  #region MonoBehaviour
  /// <summary>
  /// A tap on the mini chat opens the chat window.
  /// </summary>
  public void OnPointerClick( PointerEventData eventData ) {
    UIMgr.OpenSubWindow( SubWindowType.chat );
  }

  private void Start() {
    _defaultWidth = GetComponent<RectTransform>().sizeDelta.x;
    _defaultHegiht = GetComponent<RectTransform>().sizeDelta.y;
  }
  #endregion

  #region Method
  //event
  /// <summary>
  /// When this object is activated
  /// </summary>
  private void OnEnable() {
    // Sizes are read again on each enable, so layout changes made while disabled are picked up
    // before SetSize uses them.
    _defaultWidth = GetComponent<RectTransform>().sizeDelta.x;
    _defaultHegiht = GetComponent<RectTransform>().sizeDelta.y;
    //close height
    if (null != BGTransform) {
      // The background starts collapsed on Y, and the first shown chat scales it open.
      Vector3 v = BGTransform.localScale;
      v.y = 0f;
      BGTransform.localScale = v;
    }

    //login event
    ChatDataMgr.eventPushChatData += OnEvent_PushChatData;
    // These are subscribed in OnEnable and removed in OnDisable, so a disabled ticker gets no chat
    // events.
    ChatDataMgr.eventReleaseChatData += OnEvent_ReleaseChatData;
    ChatDataMgr.eventClearChatData += OnEvent_ClearChatData;
  }

  /// <summary>
  /// When this object is deactivated
  /// </summary>
  private void OnDisable() {
    // Coroutines stop first, so no running show can call ShowNextChat after the queue is cleared.
    StopAllCoroutines();

    //login event
    ChatDataMgr.eventPushChatData -= OnEvent_PushChatData;
    ChatDataMgr.eventReleaseChatData -= OnEvent_ReleaseChatData;
    ChatDataMgr.eventClearChatData -= OnEvent_ClearChatData;

    _chatDataList.Clear();
    ClearCurChat();
    // Clearing the handle lets IsProcessingShow report idle on the next enable.
    _processShow = null;

    _isOpened = false;

    _defaultWidth = GetComponent<RectTransform>().sizeDelta.x;
    _defaultHegiht = GetComponent<RectTransform>().sizeDelta.y;
  }

  // - Private
  /// <summary>
  /// Method : 미니 채팅창에 계속 보여줄 채팅 타입인지 체크
  /// </summary>
  /// <param name="_type">채팅 데이터 타입</param>
  /// <returns>미니 채팅창에 계속 보여줄 채팅 타입이면 true</returns>
  private bool IsDontRemoveChatType( ChatDataType _type ) {
    // These notice and tip types are the ones the ticker keeps showing; everything else returns
    // false.
    switch( _type ) {
    case ChatDataType.GMTopNotice:
    case ChatDataType.GMNotice:
    case ChatDataType.GMTip:
    case ChatDataType.SystemNotice:
    case ChatDataType.SystemTip: {
      return true;
    }
    }

    return false;
  }
  #endregion


  #region Event
  /// <summary>
  /// Event : 채팅 추가
  /// </summary>
  /// <param name="_type">채팅 필터 타입</param>
  /// <param name="_data">채팅 데이터</param>
  private void OnEvent_PushChatData( ChatFilterType _type, ChatData _data ) {
    if (true == IsValidMiniChatFilterType(_type, _data)) {
      _chatDataList.Add(_data);

      // A line that arrives while another is shown waits for its turn.
      if (false == IsProcessingShow()) {
        ShowNextChat(null);
      }
    }
  }

  /// <summary>
  /// Event : 채팅 방출
  /// </summary>
  /// <param name="_type">채팅 필터 타입</param>
  /// <param name="_data">채팅 데이터</param>
  /// <param name="_is_align">채팅 재정렬 여부</param>
  private void OnEvent_ReleaseChatData( ChatFilterType _type, ChatData _data, bool _is_align ) {
    // Only filters that pass, and data that is not a repeated guild notice, reach the queue logic.
    if (true == IsValidMiniChatFilterType(_type, _data)) {
      // - 현재 메세지와 같은 것을 제거하는 경우
      if (null != _curElementGroup && (object)_curElementGroup.chatData == (object)_data) {
        _curElementGroup.Clear();

        // The current chat is cleared and the ticker moves on right away, without waiting for the
        // delay.
        ShowNextChat(_data);
      }
      // - 다른 타입인 경우
      else {
        // Data that was still waiting is dropped from the queue, and nothing on screen changes.
        _chatDataList.Remove(_data);
      }
    }
  }

  /// <summary>
  /// Event : 채팅 데이터 정리
  /// </summary>
  private void OnEvent_ClearChatData() {
    _chatDataList.Clear();
  }

  #endregion

  /// <summary>
  /// Method : 미니 채팅창에 등록 되는 채팅인지 체크
  /// </summary>
  /// <param name="_type">채팅 필터 타입</param>
  /// <returns>미니 채팅창에 등록 되는 채팅이면 true</returns>
  private bool IsValidMiniChatFilterType( ChatFilterType _type, ChatData _chatData ) {
    // This check also records the data as the last seen, so calling it has a side effect even when
    // the filter type is rejected.
    if (false == IsValidMiniChatOverlap(_chatData)) {
      return false;
    }

    switch (_type) {
    case ChatFilterType.Normal:
    case ChatFilterType.Guild:
    case ChatFilterType.GmTopNotice:
    case ChatFilterType.GuildTopNotice: {
      return true;
    }
    }

    return false;
  }

  private bool IsValidMiniChatOverlap(ChatData chatData) {
    if (null!= chatData) {
      // 동일한 데이터 생성은 거름
      if (_chatData == chatData && _chatData.chatType == chatData.chatType && chatData.chatType == ChatDataType.GuildNotice) {
        return false;
      }
      // The last seen data is updated only for non-null input.
      _chatData = chatData;
    }

    return true;
  }

  /// <summary>
  /// 채팅이 보여지고 있는지 체크
  /// </summary>
  /// <returns>채팅이 보여지고 있으면 true</returns>
  private bool IsProcessingShow() {
    return false == (null == _processShow);
  }

  /// <summary>
  /// Method : 보여질 채팅 데이터가 정상인지 체크
  /// </summary>
  /// <returns>보여질 채팅 데이터가 정상이면 true</returns>
  private bool IsValidChatData() {
    return 0 < _chatDataList.Count;
  }

  /// <summary>
  /// Method : 다음 채팅 보이기 (없으면 닫기)
  /// </summary>
  /// <param name="_prev_data">보여진 채팅 데이터 [없으면 Null]</param>
  private void ShowNextChat( ChatData _prev_data ) {
    // A notice that must stay keeps showing until another line waits behind it.
    if (null != _prev_data && false == (IsDontRemoveChatType(_prev_data.chatType) && 1 == _chatDataList.Count && _chatDataList[0] == _prev_data)) {
      _chatDataList.Remove(_prev_data);
    }

    ClearCurChat();

    if (false == IsValidChatData()) {
      StartProcess_Close();
      return;
    }

    if (null == _curElementGroup) {
      _curElementGroup = ChatElementGroupUI.Make(contentTransform);
      if (null == _curElementGroup) {
        return;
      }
    }

    _curElementGroup.groupTransform.anchoredPosition = Vector2.zero;
    _curElementGroup.Init(_chatDataList[0], contentTransform.rect.width, true);

    StartProcess_Show();
  }

  /// <summary>
  /// Method : 보여지고 있는 채팅 정리
  /// </summary>
  private void ClearCurChat() {
    if (null != _curElementGroup) {
      _curElementGroup.Clear();
    }
  }

  #region Coroutine
  /// <summary>
  /// 닫기 코루틴
  /// </summary>
  private void StartProcess_Close() {
    // - 보여지고 있던 채팅이 있었다면 정리 작업
    StopProcess();

    _isOpened = false;

    StartCoroutine(OnProcess_Scale(BGTransform, false));
  }

  /// <summary>
  /// 보이기 코루틴
  /// </summary>
  private void StartProcess_Show() {
    StopProcess_Show();

    // The enumerator is kept so that StopProcess_Show can stop it and IsProcessingShow can report
    // it.
    _processShow = OnProcess_Show();
    StartCoroutine( _processShow );
  }

  /// <summary>
  /// 보이기 코루틴 멈춤
  /// </summary>
  private void StopProcess_Show() {
    if( null != _processShow ) {
      // The handle is not cleared here, so IsProcessingShow keeps reporting true until
      // OnProcess_Show finishes or the object is disabled.
      StopCoroutine( _processShow );
    }
  }

  /// <summary>
  /// 코루틴 멈춤
  /// </summary>
  private void StopProcess() {
    StopProcess_Show();
  }
  #endregion

  private bool IsNoticeType(ChatDataType chatType) {
    if (chatType == ChatDataType.SystemTip|| chatType == ChatDataType.GMNotice|| chatType == ChatDataType.GMTip || chatType == ChatDataType.NormalNotice) {
      return true;
    }

    return false;
  }


  private void SetSize(ChatData _chatData) {   
    if (null != _chatData) {
      float height = _defaultHegiht;
      // A 15-unit margin lies between the background and the content. Example: default 60 gives
      // content 45.
      float contentHeight = height - 15.0f;

      // chat element가 생성되지 안으 Null 참조 오류
      if( null != _chatData.chatText && IsNoticeType(_chatData.chatType) && _defaultHegiht < _chatData.TotalHeight) {
        contentHeight = _chatData.TotalHeight;
        height = contentHeight + 15.0f;
      }
      
      BGTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, height );        
      contentTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, contentHeight);
    }
  }

  #region Coroutine
  /// <summary>
  /// 열기/닫기 스케일 처리 코루틴
  /// </summary>
  /// <param name="_transform">처리될 Transform</param>
  /// <param name="_open">열림 여부에 따른 값</param>
  /// <returns>코루틴 구조체</returns>
  private IEnumerator OnProcess_Scale( RectTransform _transform, bool _open ) {
    if( null != _transform ) {
      Vector3 _start_scale       = _transform.localScale;
      _start_scale.y             = _open ? 0.0f : 1.0f;
      Vector3 _goal_scale        = _start_scale;
      _goal_scale.y              = _open ? 1.0f : 0.0f;
      // Used as a rate: factor grows by deltaTime/0.3 and reaches 1 after about 0.3 s.
      float   _trans_time        = 1.0f / SHOW_TRANS_TIME;
      float   _factor            = 0.0f;

      while( _factor < 1.0f ) {
        // Unscaled time keeps the animation running while the game is paused or slowed.
        _factor += Time.unscaledDeltaTime * _trans_time;
        // Clamping makes the last frame land exactly on the goal scale before the loop ends.
        _factor = _factor.Clamp01();

        if( null != _transform ) {
          var lerpVector = Vector3.Lerp( _start_scale, _goal_scale, _factor );
          _transform.localScale = lerpVector;
        }

        yield return null;
      }
    }
  }

  /// <summary>
  /// 우측 상단 라운드 박스 이동 처리 코루틴
  /// </summary>
  /// <returns>코루틴 구조체</returns>
  private IEnumerator OnProcess_Position() {
    // This moves down by the group's own height, from where it is now, over the same 0.3 s.
    Vector2 _start_pos    = _curElementGroup.groupTransform.anchoredPosition;
    Vector2 _goal_pos     = _start_pos;
    _goal_pos.y          -= _curElementGroup.groupTransform.sizeDelta.y;
    float   _trans_time   = 1.0f / SHOW_TRANS_TIME;
    float   _factor       = 0.0f;

    while( _factor < 1.0f ) {
      _factor += Time.unscaledDeltaTime * _trans_time;
      _factor = _factor.Clamp01();

      if( null != _curElementGroup.groupTransform ) {
        _curElementGroup.groupTransform.anchoredPosition = Vector2.Lerp( _start_pos, _goal_pos, _factor );
      }

      yield return null;
    }
  }

  /// <summary>
  /// 딜레이 처리용 코루틴
  /// </summary>
  /// <returns>코루틴 구조체</returns>
  private IEnumerator OnProcess_Delay() {
    float delayTime = 0.0f;
    // The chat stays fully shown for 3 seconds of unscaled time.
    while( delayTime < SHOW_FIXED_TIME ) {
      delayTime += Time.unscaledDeltaTime;

      yield return null;
    }
  }

  /// <summary>
  /// 채팅 보이기 처리 코루틴
  /// </summary>
  /// <returns>코루틴 구조체</returns>
  private IEnumerator OnProcess_Show() {
    if (_curElementGroup == null) {
      yield break;
    }
    if( _curElementGroup.groupTransform != null ) {
      // The heights are compared so that a taller notice opens the background again even while it
      // is already open.
      float prevHeight = BGTransform.rect.height;
      SetSize( _curElementGroup.chatData );
      float curHeight = BGTransform.rect.height;

      if( _isOpened == false || prevHeight != curHeight ) {
        yield return StartCoroutine( OnProcess_Scale( BGTransform, true ) );
        _isOpened = true;
      }
      yield return StartCoroutine( OnProcess_Scale( _curElementGroup.groupTransform, true ) );

      yield return StartCoroutine( OnProcess_Delay() );

      // The move is not awaited, so it runs at the same time as the shrink that follows.
      StartCoroutine( OnProcess_Position() );

      yield return StartCoroutine( OnProcess_Scale( _curElementGroup.groupTransform, false ) );

      // The handle is cleared before ShowNextChat, so starting the next show does not stop this
      // finished one.
      _processShow = null;

      ShowNextChat( _curElementGroup.chatData );
    }
  }
  #endregion
}
