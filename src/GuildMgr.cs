/*
 * Client-side guild state driven by request and reply pairs. Each Try method fills a C2S message
 * and sends it through NetworkMgr. The matching Recv method applies the S2C reply to GuildMgr's
 * fields, then raises one or more of its static events. Recv_GuildCreate reuses Recv_GuildInfo by
 * wrapping its reply, and an accepted join triggers a fresh TryGuildInfo. MyGuildInfo extends
 * GuildInfo with member deltas, a disband timer and attendance counts; GuildRaidBossInfo and
 * GuildHeroInfo are data holders reset by their Clear methods.
 */
using System;
using System.Collections.Generic;
using ProtoDefine.GameProtocol;


/// <summary>
/// Created lazily on first access. Holds the player's guild and relays guild changes to static events.
/// MyGuildInfo raises eventUpdatedMyGuildInfo and eventChangedMemberGrade itself, so those two are
/// plain delegates.
/// </summary>
public class GuildMgr
{
    private static GuildMgr _instance = null;
    public static GuildMgr Instance
    {
        get
        {
            if (_instance == null)
                _instance = new GuildMgr();
            return _instance;
        }
    }

    /// <summary>
    /// Because these are plain fields rather than events, code outside GuildMgr can invoke them,
    /// and a subscriber that assigns with = instead of += replaces every other handler.
    /// </summary>
    public static Action<UpdateGuildInfoType> eventUpdatedMyGuildInfo;
    public static Action<ulong, GDE_GuildMemberType> eventChangedMemberGrade;
    /// <summary>
    /// As events, these can only be raised inside GuildMgr; other code can only add or remove
    /// handlers.
    /// </summary>
    public static event Action eventChangedMyGuildData;
    public static event Action eventChangedGuildMaster;
    public static event Action eventChangedGuildPostList;
    public static event Action<GuildJoinAcceptState> eventChangedJoinAcceptState;
    public static event Action eventChangedJoinRequestList;
    public static event Action eventChangedRecommandGuildList;
    public static event Action<ulong> eventChangedSelectGuild;
    public static event Action<bool> eventCheckGuildName;
    /// <summary>
    /// Carries the window to open and a reserved window type, which OpenGuildSubWindow defaults to
    /// None.
    /// </summary>
    public static event Action<EGuildSubWinType, EGuildSubWinType> eventOpenGuildSubWinodw;
    public static event Action<EGuildSubWinType> eventCloseGuildSubWinodw;
    public static event Action eventCreatedGuild;
    public static event Action eventLeavedGuild;
    public static event Action eventDestroyGuild;
    public static event Action eventBanishedGuild;

    // 내 길드 정보 : 길드가 없으면 null
    public MyGuildInfo myGuildInfo { get; private set; }
    // 검색(선택)한 길드 정보
    public GuildInfo selectGuildInfo { get; private set; }
    // 가입 승인을 기다리는 길드 : 없으면 null
    public GuildInfo joinRequestGuildInfo { get; private set; }
    // 추천 길드 목록
    public readonly List<GuildInfo> recommandGuildList = new List<GuildInfo>();
    // 내 길드에 온 가입 신청 목록
    public readonly List<GuildJoinRequestUserInfo> joinRequestList = new List<GuildJoinRequestUserInfo>();
    // 길드 로그와 게시글
    public readonly GuildPostHandler postHandler = new GuildPostHandler();
    // 길드원이 빌려준 영웅
    public readonly List<GuildHeroInfo> guildHeroList = new List<GuildHeroInfo>();

    // 길드 창의 하위 창 열기/닫기 : 닫힌 창이 예약한 창을 넘긴다
    public void OpenGuildSubWindow(EGuildSubWinType _sub_type, EGuildSubWinType _reserve_type = EGuildSubWinType.None)
    {
        if (null != eventOpenGuildSubWinodw)
        {
            // Only relays the request; with no subscriber nothing happens.
            eventOpenGuildSubWinodw(_sub_type, _reserve_type);
        }
    }

    public void CloseGuildSubWindow(EGuildSubWinType _reserve_type)
    {
        if (null != eventCloseGuildSubWinodw)
        {
            eventCloseGuildSubWinodw(_reserve_type);
        }
    }

    public void TryGuildInfo()
    {
        // Sends only; state changes when Recv_GuildInfo handles the reply.
        NetworkMgr.GetInstance().Request(new C2S_GuildInfo());
    }

    /// <summary>
    /// A reply without a guild clears myGuildInfo and brings back the guild my join request waits on;
    /// either way the whole guild view is refreshed.
    /// </summary>
    public void Recv_GuildInfo(S2C_GuildInfo _res)
    {
        if (null == _res.guild)
        {
            myGuildInfo = null;
            // The pending guild is rebuilt from the reply, using the members list the reply
            // carries.
            joinRequestGuildInfo = null == _res.joinRequestGuild ? null : new GuildInfo(_res.joinRequestGuild, _res.members);
        }
        else
        {
            // The existing MyGuildInfo object, with its disband timer, is kept while the guild uid
            // is unchanged; a different uid replaces it with a new object.
            if (null == myGuildInfo || myGuildInfo.guildSerial != _res.guild.guildUid)
            {
                myGuildInfo = new MyGuildInfo(_res.guild.guildUid);
            }
            myGuildInfo.ResetGuildInfo(_res.guild, _res.members);
        }

        // Both events fire on every reply, after the fields are set, with eventChangedMyGuildData
        // first. When the reply has a guild, joinRequestGuildInfo is left as it was.
        if (null != eventChangedMyGuildData)
        {
            eventChangedMyGuildData();
        }
        if (null != eventUpdatedMyGuildInfo)
        {
            eventUpdatedMyGuildInfo(UpdateGuildInfoType.All);
        }
    }

    public void TryGuildRecommandList()
    {
        NetworkMgr.GetInstance().Request(new C2S_GuildRecommandList());
    }

    public void Recv_GuildRecommandList(S2C_GuildRecommandList _res)
    {
        // The list is replaced wholesale; null guilds in the reply are skipped.
        recommandGuildList.Clear();
        for (int i = 0, count = _res.guilds.Count; i < count; i++)
        {
            if (null != _res.guilds[i])
            {
                recommandGuildList.Add(new GuildInfo(_res.guilds[i]));
            }
        }

        if (null != eventChangedRecommandGuildList)
        {
            eventChangedRecommandGuildList();
        }
    }

    public void TryGuildSearch(string _guild_name)
    {
        C2S_GuildSearch req = new C2S_GuildSearch();
        req.guildName = _guild_name;
        NetworkMgr.GetInstance().Request(req);
    }

    /// <summary>
    /// A found guild becomes the selected guild; no guild of that name leaves the selection as it was.
    /// </summary>
    public void Recv_GuildSearch(S2C_GuildSearch _res)
    {
        if (null == _res.guild)
        {
            return;
        }

        // A new object replaces the selection, so references to the previous selection keep its
        // old data.
        selectGuildInfo = new GuildInfo(_res.guild, _res.members);

        if (null != eventChangedSelectGuild)
        {
            eventChangedSelectGuild(selectGuildInfo.guildSerial);
        }
    }

    public void TryGuildCheckName(string _guild_name)
    {
        C2S_GuildCheckName req = new C2S_GuildCheckName();
        req.guildName = _guild_name;
        NetworkMgr.GetInstance().Request(req);
    }

    public void Recv_GuildCheckName(S2C_GuildCheckName _res)
    {
        if (null != eventCheckGuildName)
        {
            eventCheckGuildName(_res.isUsable);
        }
    }

    public void TryGuildCreate(string _guild_name, string _intro, GuildJoinType _join_type, MarkIndex _mark)
    {
        C2S_GuildCreate req = new C2S_GuildCreate();
        req.guildName = _guild_name;
        req.intro = _intro;
        // The join type is sent as its integer value.
        req.joinType = (int)_join_type;
        req.markType = _mark.markIndex;
        req.markColor = _mark.markColorIndex;
        req.markbType = _mark.markBGIndex;
        NetworkMgr.GetInstance().Request(req);
    }

    /// <summary>
    /// The created guild becomes my guild, announced before the guild view refreshes.
    /// </summary>
    public void Recv_GuildCreate(S2C_GuildCreate _res)
    {
        // Any pending join request is dropped once a guild is created.
        joinRequestGuildInfo = null;

        if (null != eventCreatedGuild)
        {
            eventCreatedGuild();
        }

        // Wrapped as an info reply so the created guild goes through the same path as a normal
        // guild info reply.
        S2C_GuildInfo info = new S2C_GuildInfo();
        info.guild = _res.guild;
        info.members = _res.members;
        Recv_GuildInfo(info);
    }

    public void TryGuildJoin(ulong _guild_serial)
    {
        C2S_GuildJoin req = new C2S_GuildJoin();
        req.guildUid = _guild_serial;
        NetworkMgr.GetInstance().Request(req);
    }

    /// <summary>
    /// A request waits on that guild; a join at once drops the wait and fetches my new guild.
    /// </summary>
    public void Recv_GuildJoin(S2C_GuildJoin _res)
    {
        // The reply's integer state is cast straight to the enum; a value matching neither named
        // case falls to the default branch.
        GuildJoinAcceptState state = (GuildJoinAcceptState)_res.state;
        switch (state)
        {
            case GuildJoinAcceptState.Request:
                // The pending guild is taken from the recommended list first, then from the
                // current selection. If neither holds that uid, joinRequestGuildInfo stays null
                // even though the request was sent.
                joinRequestGuildInfo = recommandGuildList.Find(_guild => _guild.guildSerial == _res.guildUid);
                if (null == joinRequestGuildInfo && null != selectGuildInfo && selectGuildInfo.guildSerial == _res.guildUid)
                {
                    joinRequestGuildInfo = selectGuildInfo;
                }
                break;
            case GuildJoinAcceptState.Accepted:
                joinRequestGuildInfo = null;
                // Only requests the guild. myGuildInfo is filled when Recv_GuildInfo handles the
                // reply, after eventChangedJoinAcceptState below has already fired.
                TryGuildInfo();
                break;
            default:
                // Any other state clears the pending guild.
                joinRequestGuildInfo = null;
                break;
        }

        if (null != eventChangedJoinAcceptState)
        {
            // Raised for every state, carrying the state received.
            eventChangedJoinAcceptState(state);
        }
    }

    public void TryGuildJoinRequestList()
    {
        NetworkMgr.GetInstance().Request(new C2S_GuildJoinRequestList());
    }

    public void Recv_GuildJoinRequestList(S2C_GuildJoinRequestList _res)
    {
        // Rebuilt wholesale from the reply on each call.
        joinRequestList.Clear();
        for (int i = 0, count = _res.members.Count; i < count; i++)
        {
            joinRequestList.Add(new GuildJoinRequestUserInfo(_res.members[i]));
        }

        if (null != eventChangedJoinRequestList)
        {
            eventChangedJoinRequestList();
        }
    }

    // 가입 신청 승인 또는 거절
    public void TryGuildJoinAccept(List<ulong> _account_serials, bool _is_accept)
    {
        C2S_GuildJoinAccept req = new C2S_GuildJoinAccept();
        // One flag applies to every listed account: all are accepted or all are refused.
        req.accountUids.AddRange(_account_serials);
        req.isAccept = _is_accept;
        NetworkMgr.GetInstance().Request(req);
    }

    /// <summary>
    /// The answered requests leave the list; the accepted ones join my guild.
    /// </summary>
    public void Recv_GuildJoinAccept(S2C_GuildJoinAccept _res)
    {
        // Every answered account leaves the list, matched by account serial, whether it was
        // accepted or not.
        joinRequestList.RemoveAll(_request => _res.accountUids.Contains(_request.accountSerialID));
        // The loop stops at once when there is no guild. AddMember skips accounts already present
        // and raises the member update event for each one it adds, so three new members give three
        // such events before the single request-list event.
        for (int i = 0, count = _res.members.Count; null != myGuildInfo && i < count; i++)
        {
            myGuildInfo.AddMember(_res.members[i]);
        }

        if (null != eventChangedJoinRequestList)
        {
            eventChangedJoinRequestList();
        }
    }

    // 길드장 위임
    public void TryGuildChangeMaster(ulong _account_serial)
    {
        // The master role moves only when the reply arrives at Recv_GuildChangeMaster.
        C2S_GuildChangeMaster req = new C2S_GuildChangeMaster();
        req.accountUid = _account_serial;
        NetworkMgr.GetInstance().Request(req);
    }

    /// <summary>
    /// The new master and the one who handed over take their new grades.
    /// </summary>
    public void Recv_GuildChangeMaster(S2C_GuildChangeMaster _res)
    {
        GuildMember member;
        for (int i = 0, count = _res.members.Count; null != myGuildInfo && i < count; i++)
        {
            // Members already known are refreshed; an account missing from the local map is not
            // added.
            if (myGuildInfo.members.TryGetValue(_res.members[i].accountUid, out member))
            {
                member.Refresh(_res.members[i]);
            }
            // Any reply entry with the master grade becomes the guild's master info, even when
            // that account is not in the local map; with several such entries, the last one wins.
            if ((int)GDE_GuildMemberType.GuildMaster == _res.members[i].guildGrade)
            {
                myGuildInfo.SetMasterInfo(_res.members[i].accountUid, _res.members[i].nickname, _res.members[i].level);
            }
        }

        if (null != eventChangedGuildMaster)
        {
            eventChangedGuildMaster();
        }
    }

    // 길드원 추방
    public void TryGuildBanish(ulong _account_serial)
    {
        C2S_GuildBanish req = new C2S_GuildBanish();
        req.accountUid = _account_serial;
        NetworkMgr.GetInstance().Request(req);
    }

    public void Recv_GuildBanish(S2C_GuildBanish _res)
    {
        string banish_member_name;
        if (null != myGuildInfo)
        {
            // RemoveMember raises the member update event itself when the account was found;
            // eventBanishedGuild below fires either way.
            myGuildInfo.RemoveMember(_res.accountUid, out banish_member_name);
        }

        if (null != eventBanishedGuild)
        {
            eventBanishedGuild();
        }
    }

    // 길드 탈퇴
    public void TryGuildLeave()
    {
        NetworkMgr.GetInstance().Request(new C2S_GuildLeave());
    }

    public void Recv_GuildLeave(S2C_GuildLeave _res)
    {
        // Drops the guild and clears its logs and posts before listeners are told.
        myGuildInfo = null;
        postHandler.Clear();

        if (null != eventLeavedGuild)
        {
            eventLeavedGuild();
        }
    }

    // 길드 해체 신청 또는 취소
    public void TryGuildDestroy(bool _is_cancel)
    {
        // The same request either asks for disbanding or withdraws that request, chosen by
        // _is_cancel; Recv_GuildDestroy applies the state the server returns.
        C2S_GuildDestroy req = new C2S_GuildDestroy();
        req.isCancel = _is_cancel;
        NetworkMgr.GetInstance().Request(req);
    }

    /// <summary>
    /// My guild takes the disband state and time the server set.
    /// </summary>
    public void Recv_GuildDestroy(S2C_GuildDestroy _res)
    {
        if (null != myGuildInfo)
        {
            // Without a guild the reply is ignored, but eventDestroyGuild still fires.
            myGuildInfo.UpdateGuildDestroy(_res.state, _res.destroyTime);
        }

        if (null != eventDestroyGuild)
        {
            eventDestroyGuild();
        }
    }

    // 길드 로그(System) 또는 게시글(Post) 한 페이지 : _last_serial 보다 오래된 것, 0 이면 최신
    public void TryGuildLogList(GuildLogTypeCL _log_type, ulong _last_serial = 0)
    {
        C2S_GuildLogList req = new C2S_GuildLogList();
        // Sent as the enum's integer value; Recv_GuildLogList casts the reply's logType back the
        // same way.
        req.logType = (int)_log_type;
        req.lastLogUid = _last_serial;
        NetworkMgr.GetInstance().Request(req);
    }

    public void Recv_GuildLogList(S2C_GuildLogList _res)
    {
        // UpdateLog always runs; the event fires only when it reports a change.
        if (postHandler.UpdateLog((GuildLogTypeCL)_res.logType, _res.logs) && null != eventChangedGuildPostList)
        {
            eventChangedGuildPostList();
        }
    }

    public void TryGuildPostWrite(string _message)
    {
        C2S_GuildPostWrite req = new C2S_GuildPostWrite();
        req.message = _message;
        NetworkMgr.GetInstance().Request(req);
    }

    public void Recv_GuildPostWrite(S2C_GuildPostWrite _res)
    {
        // The written post goes straight into the Post log through postHandler.Add, and the list
        // event fires only when Add reports a change.
        if (postHandler.Add(GuildLogTypeCL.Post, _res.post) && null != eventChangedGuildPostList)
        {
            eventChangedGuildPostList();
        }
    }
}




public partial class MyGuildInfo : GuildInfo
{
    // 길드 해체 타이머
    private GuildDestroyTimer _destroyGuildTimer = new GuildDestroyTimer();
    // 길드 공지
    private readonly List<string> guildNoticeMsg = new List<string>();


    /// <summary>
    /// Only forwards the uid to GuildInfo; member data arrives later through the update methods.
    /// </summary>
    public MyGuildInfo(ulong _guild_serial)
        : base(_guild_serial)
    {
    }



    // 어제 출석인원
    public int yesterdayCount { get; protected set; }
    // 오늘 출석인원
    public int tommorrowCount { get; protected set; }



    /// <summary>
    /// Applies server deltas, then makes memberCount match the dictionary. For example, a server
    /// count of 20 with 19 members stored afterwards gives memberCount 19 and, in debug builds, an
    /// error log. When the call returns, memberCount always equals the number of stored members.
    /// </summary>
    public void UpdateMembers(
        int _member_count,
        List<ProtoDefine.GameProtocol.DefGuildMember> _add_or_update_members,
        List<ulong> _remove_member_serials
        )
    {
        // 멤버수 갱신
        if (memberCount != _member_count)
        {
            // Provisional; the delta helpers and the check below can overwrite it.
            memberCount = _member_count;
        }
        UpdateMembers(
            _add_or_update_members,
            _remove_member_serials
            );

        // 클라에서 계산한 멤버 갯수값
        int count_by_client = _members.Count;
        if (_member_count != count_by_client)
        {
            // 서버로 받은 멤버 갯수 값이 유효하지 않으면, 클라에서 계산한 멤버 갯수 값을 적용
            memberCount = count_by_client;

            // 특정 값 잘못쓰는 오류를 찾기 위해 로그 사용
            if (UnityEngine.Debug.isDebugBuild)
            {
                UnityEngine.Debug.LogErrorFormat("invalid guild member count. force set to client_count. server_count='{0}', client_count='{1}'",
                _member_count,
                count_by_client
                );
            }
        }
    }



    // 멤버 정보 갱신
    public void UpdateMembers(
        List<ProtoDefine.GameProtocol.DefGuildMember> _add_or_update_members,
        List<ulong> _remove_member_serials
        )
    {
        // Removals run before additions, so an account listed in both ends up present with the new
        // data.
        bool is_changed = false;
        // 기존 멤버 제거
        if (RemoveMembers(
            _remove_member_serials
            ))
        {
            is_changed = true;
        }

        // 멤버 추가 또는 갱신
        if (AddMembers(
            _add_or_update_members
            ))
        {
            is_changed = true;
        }

        // 정보가 변경되었으면, 길드 정보 갱신 이벤트 호출
        if (is_changed)
        {
            // Raised when either helper returns true, which each does for any non-empty list even
            // if no member actually changed.
            if (null != GuildMgr.eventUpdatedMyGuildInfo)
            {
                GuildMgr.eventUpdatedMyGuildInfo(UpdateGuildInfoType.GuildMembers);
            }
        }
    }



    // 멤버 추가 : 이미 존재하면 갱신
    private bool AddMembers(List<ProtoDefine.GameProtocol.DefGuildMember> _add_or_update_members)
    {
        if (null == _add_or_update_members)
        {
            return false;
        }
        int new_member_count = _add_or_update_members.Count;
        // A null or empty list reports no change.
        if (new_member_count <= 0)
        {
            return false;
        }
        for (int i = 0; i < new_member_count; i++)
        {
            ProtoDefine.GameProtocol.DefGuildMember new_member = _add_or_update_members[i];
            if (null == new_member)
            {
                continue;
            }

            GuildMember member;
            // A known account is refreshed in place; an unknown one is added.
            if (_members.TryGetValue(new_member.accountUid, out member))
            {
                // 기존 멤버 정보가 있으므로 갱신
                member.Refresh(new_member);
            }
            else
            {
                // 새로운 멤버 정보
                _members.Add(new_member.accountUid, new GuildMember(new_member));
            }
        }
        // memberCount follows the dictionary after every batch, ignoring the server's own count.
        memberCount = _members.Count;
        // True for any non-empty list, even one containing only null entries.
        return true;
    }
    // 멤버 제거
    private bool RemoveMembers(List<ulong> _remove_member_serials)
    {
        if (null == _remove_member_serials)
        {
            return false;
        }
        int remove_member_count = _remove_member_serials.Count;
        if (remove_member_count <= 0)
        {
            return false;
        }
        for (int i = 0; i < remove_member_count; i++)
        {
            if (true == _members.ContainsKey(_remove_member_serials[i]))
            {
                _members.Remove(_remove_member_serials[i]);
            }
        }
        memberCount = _members.Count;
        // True for any non-empty list, even if none of the serials were members.
        return true;
    }
    // 멤버 추가
    public void AddMember(ProtoDefine.GameProtocol.DefGuildMember _new_member)
    {
        // A null member, or an account already present, changes nothing and raises no event.
        // Unlike AddMembers, an existing member is not refreshed here.
        if (null == _new_member)
        {
            return;
        }
        if (_members.ContainsKey(_new_member.accountUid))
        {
            return;
        }

        _members.Add(_new_member.accountUid, new GuildMember(_new_member));
        memberCount = _members.Count;


        if (null != GuildMgr.eventUpdatedMyGuildInfo)
        {
            GuildMgr.eventUpdatedMyGuildInfo(UpdateGuildInfoType.GuildMembers);
        }
    }
    // 멤버 제거(추방과 요청한 멤버제거만 해당)
    public bool RemoveMember(ulong _account_serial, out string _banish_member_name)
    {
        // When the account is not a member, the out name stays empty and false is returned; the
        // event fires only on an actual removal.
        _banish_member_name = string.Empty;
        GuildMember member;
        if (_members.TryGetValue(_account_serial, out member))
        {
            _banish_member_name = member.nickName;

            _members.Remove(_account_serial);
            memberCount = _members.Count;

            if (null != GuildMgr.eventUpdatedMyGuildInfo)
            {
                GuildMgr.eventUpdatedMyGuildInfo(UpdateGuildInfoType.GuildMembers);
            }
            return true;
        }
        return false;
    }

    // 길드원 등급 변경
    public void ChangeMemberGrade(ulong _account_serial, GDE_GuildMemberType _changed_grade)
    {
        GuildMember member;
        if (_members.TryGetValue(_account_serial, out member))
        {
            // No event when the grade is unchanged.
            if (member.memberGrade != _changed_grade)
            {
                member.SetGrade(_changed_grade);

                if (null != GuildMgr.eventChangedMemberGrade)
                {
                    GuildMgr.eventChangedMemberGrade(_account_serial, _changed_grade);
                }
            }
        }
    }



    // 길드 해체 정보 갱신
    public void UpdateGuildDestroy(int _state, long _destroy_time)
    {
        // Either field differing counts as a change. State 0 then cancels the timer and any other
        // state restarts it from destroyExpireTime. For example, if only the time changes while
        // the state stays non-zero, the timer restarts with the new time. If neither field
        // differs, nothing happens and no event fires.
        bool is_changed = false;
        // 길드 상태 동기화
        if (guildState != _state)
        {
            guildState = _state;
            is_changed = true;
        }

        // 해체 예정 시간 동기화
        if (destroyExpireTime != _destroy_time)
        {
            destroyExpireTime = _destroy_time;
            is_changed = true;
        }

        // 동기화된 정보가 있으면, 이벤트 호출
        if (true == is_changed)
        {
            if (0 == _state)
            {
                CancelDestroyGuildTimer();
            }
            else
            {
                SetDestroyGuildTimer();
            }

            if (null != GuildMgr.eventUpdatedMyGuildInfo)
            {
                GuildMgr.eventUpdatedMyGuildInfo(UpdateGuildInfoType.GuildDestroyState);
            }
        }
    }
    // 길드 해체 타이머 시작 : 해체 예정 시간(초)까지 남은 시간
    private void SetDestroyGuildTimer()
    {
        // destroyExpireTime is compared with UTC Unix seconds, so it must use that unit. For
        // example, an expiry 3600 seconds after now starts the timer at 3600.
        _destroyGuildTimer.Start((float)(destroyExpireTime - System.DateTimeOffset.UtcNow.ToUnixTimeSeconds()));
    }
    // 길드 해체 취소
    private void CancelDestroyGuildTimer()
    {
        // Only an active timer is cleared.
        if (true == _destroyGuildTimer.activate)
        {
            _destroyGuildTimer.Clear();
        }
    }

    // 길드 출석 현황 갱신
    public void UpdateAttendanceCount(int _yesterday_count, int _tommorrow_count)
    {
        // The event fires only when at least one count differs.
        bool is_changed = false;
        if (yesterdayCount != _yesterday_count)
        {
            yesterdayCount = _yesterday_count;
            is_changed = true;
        }
        if (tommorrowCount != _tommorrow_count)
        {
            tommorrowCount = _tommorrow_count;
            is_changed = true;
        }
        if (true == is_changed)
        {
            if (null != GuildMgr.eventUpdatedMyGuildInfo)
            {
                GuildMgr.eventUpdatedMyGuildInfo(UpdateGuildInfoType.GuildAttendece);
            }
        }
    }
}


/// <summary>
/// Clear returns every field to its declared initial value.
/// </summary>
public class GuildRaidBossInfo
{
    public int mapId = 0;
    public GDS_ClientDefine.GDS_Actor boss = null;
    public GDS_ClientDefine.GDS_GuildRaidBoss bossRaidInfo = null;

    public long bossMaxHP = 0;
    public long bossHP = 0;
    public int  bossLv = 0;
    public int step = 0;

    public void Clear()
    {
        mapId = 0;
        boss = null;
        bossRaidInfo = null;
        bossHP = 0;
        bossMaxHP = 0;
        bossLv = 0;
        step = 0;
    }

}


/// <summary>
/// Clear resets active, serverData and actorData but keeps guildMemberUid.
/// </summary>
public class GuildHeroInfo
{
    public bool active = false;

    // 오너의 DB SERIAL
    public ulong guildMemberUid;

    // 오너의 히어로 정보
    public ProtoDefine.GameProtocol.DefHeroDetail serverData = null;

    // 오너의 히어로 화면 정보
    public ActorData actorData = new ActorData();

    public void Clear()
    {
        active = false;

        // actorData is cleared in place rather than replaced.
        actorData.Clear();
        serverData = null;
    }
}
