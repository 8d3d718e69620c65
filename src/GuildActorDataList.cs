/*
 * Keeps a list of the ActorData that guild members lent, filtered and sorted for display.
 * ReloadActorList rebuilds the list from GuildMgr's active guild heroes and sorts it once with the
 * comparer for curAlignType. InsertActor uses a binary search to place single additions without a
 * full sort. Init only sets the fields after clearing the list, so BeginProcess must follow to
 * fill it. EndProcess or Destory empties it. Changing the alignment or the filter re-sorts or
 * reloads. Sort tells the attached IActorDataHandler when it runs with _send_event set.
 */
using System.Collections.Generic;

public partial class GuildActorDataList {

    /// <summary>
    /// The handler may be null; Sort checks for that before notifying.
    /// </summary>
    IActorDataHandler _curHandler;
    readonly List<ActorData> _actorList = new List<ActorData>();

    /// <summary>
    /// Init overwrites this value, so the field initializer matters only if Init is never called.
    /// </summary>
    ActorDataAlignType _curAlignType = ActorDataAlignType.Level;
    ActorDataFilter _actorDataFilter;
    ActorIgnoreFilter _ignoreActorFilter;
    bool _isRegEvent;

    public int Count
    {
        get { return _actorList.Count; }
    }

    public List<ActorData> actorList
    {
        get { return _actorList; }
    }

    /// <summary>
    /// When set, profile and team change events and some alignment changes rebuild the list from
    /// GuildMgr instead of re-sorting what is already there.
    /// </summary>
    public bool useAutoReload = false;

    public ActorDataAlignType curAlignType 
    {
        get
        {
            return _curAlignType;
        }

        set
        {
            if (_curAlignType != value)
            {
                _curAlignType = value;

                // Only when the filter shows all actors and useAutoReload is set does an alignment
                // change cause a full reload. Every other case just re-sorts the current entries
                // with the new comparer.
                if (_actorDataFilter.IsShowAllActor())
                {
                    if (useAutoReload)
                    {
                        ReloadActorList(true);
                    }
                    else
                    {
                        Sort();
                    }
                }
                else
                {
                    Sort();
                }
            }
        }
    }

    public ActorDataFilter curActorDataFilter
    {
        get
        {
            return _actorDataFilter;
        }

        set
        {
            if (_actorDataFilter != value)
            {
                _actorDataFilter = value;

                // A filter change can admit or drop actors, so the list is rebuilt rather than
                // re-sorted.
                ReloadActorList(true);
            }
        }
    }

    public void Init(
        ActorDataAlignType _align_type = ActorDataAlignType.Normal,
        ActorIgnoreFilter _actor_ignore_flag = ActorIgnoreFilter.None,
        ActorDataFilter _default_filter = default(ActorDataFilter)
    ) {

        // The list is cleared first so no entries chosen under the old filter survive. Init does
        // not reload.
        EndProcess();

        _curAlignType = _align_type;
        _actorDataFilter = _default_filter;
        _ignoreActorFilter = _actor_ignore_flag;
    }


    public void SetHandler(IActorDataHandler _handler) {
        _curHandler = _handler;
    }

    public void Destory()
    {
        EndProcess();
    }

    public void BeginProcess() {
        ReloadActorList(true);
    }

    public void EndProcess() {
        ClearList();
    }

    /// <summary>
    /// Sorts in place with the comparer for the current alignment, then notifies the handler unless
    /// _send_event is false or no handler is set.
    /// </summary>
    public void Sort( bool _send_event = true) {
        var _comparer = ActorDataComparer.Instance.GetComparer(_curAlignType);

        _actorList.Sort(_comparer);

        if (_send_event && _curHandler != null) {
            _curHandler.NotifyChangedActorDataList();
        }
    }

    public void ClearList() {
        _actorList.Clear();
    }

    public void InsertActor(ActorData _actor_data, bool _ignore_align = false) {
        // 무시할 녀석이면 넣지 않음
        if (IsValidActor(_actor_data) == false)
            return;

        // 이미 있는지 검사
        if (_actorList.Contains(_actor_data))
            return;

        // Entries added this way break the sort order. ReloadActorList uses it and then calls Sort
        // once at the end.
        if (_ignore_align) {
            _actorList.Add(_actor_data);
            return;
        }

        var _comparer = ActorDataComparer.Instance.GetComparer(_curAlignType);
        // With no comparer for the alignment, the actor is dropped, not appended.
        if (_comparer == null)
            return;

        // This assumes the list is already sorted by the same comparer; otherwise the position
        // found means nothing.
        var _find_index = _actorList.BinarySearch(_actor_data, _comparer);
        if (_find_index < 0) {
            // A negative result is the complement of the insertion point. For example, -3 gives
            // ~(-3) = 2.
            _actorList.Insert(~_find_index, _actor_data);
            return;
        } else {
            // A non-negative result means an entry that compares equal exists. The new actor goes
            // just before that entry.
            _actorList.Insert(_find_index, _actor_data); 
        }
    }

    public void RemoveActor(int _index)
    {
        if (_index < 0 || _index >= _actorList.Count)
            return;

        _actorList.RemoveAt(_index);
    }

    public void RemoveActorFromSerial(ulong _actor_serial)
    {
        var _find_index = FindDataIndexFromSerial(_actor_serial);
        // FindDataIndexFromSerial returns -1 for serial 0 or a serial that is not in the list, so
        // the range check rejects both.
        if (_find_index < 0 || _find_index >= _actorList.Count)
            return;

        _actorList.RemoveAt(_find_index);
    }

    public void RemoveActor(ActorData _data)
    {
        if (_data == null)
            return;

        if (_actorList.Contains(_data))
            _actorList.Remove(_data);
    }

    public ActorData GetActorData(int _index)
    {
        if (_index >= 0 && _index < _actorList.Count)
            return _actorList[_index];

        return null;
    }

    /// <summary>
    /// Does nothing if _actorData is not in the list.
    /// </summary>
    public void SetActorSwap(ActorData _actorData, int _index)
    {
        if (_index >= 0 && _index < _actorList.Count)
        {
            // The first lookup finds the entry equal to _actorData by ==, and the second finds
            // where it sits. For example, in [A,B,C], swapping C to index 0 finds index 2 and
            // gives [C,B,A].
            var _actorChnage = actorList.Find((ActorData actor) => { return actor == _actorData;  });
            var _sourceIndex = actorList.FindIndex((ActorData actordata) => { return actordata == _actorChnage;  });
            if (_actorChnage == null || _sourceIndex < 0)
                return;

            ActorData _DestActorData = null;
            _DestActorData = actorList[_index];

            actorList[_index] = _actorChnage;
            actorList[_sourceIndex] = _DestActorData;
        }
    }

    public int FindDataIndexFromSerial(ulong _actor_serial) {
        // Serial 0 is treated as "no actor" and is never searched for. A non-zero serial gives the
        // first matching index.
        if (_actor_serial > 0UL) {
            int _max = _actorList.Count;
            for (int _i = 0; _i < _max; ++_i) {
                if (_actor_serial != _actorList[_i].actorSerialID)
                    continue;

                return _i;
            }
        }

        return -1;
    }

    /// <summary>
    /// Refills the list with the heroes guild members lent, then sorts it.
    /// </summary>
    public void ReloadActorList(bool _send_event) {
        ClearList();

        List<GuildHeroInfo> _heroes = GuildMgr.Instance.guildHeroList;
        for (int _i = 0, _max = _heroes.Count; _i < _max; ++_i) {
            GuildHeroInfo _hero = _heroes[_i];
            // Null and inactive heroes are skipped. The rest must still pass IsValidActor and the
            // duplicate check inside InsertActor.
            if (null == _hero || false == _hero.active)
                continue;

            InsertActor(_hero.actorData, true);
        }

        // One sort after all appends. The handler is notified only when _send_event is true.
        Sort(_send_event);
    }

    /// <summary>
    /// The filter decides first; with CurrentTeam ignored, members of the current team are left out.
    /// </summary>
    bool IsValidActor(ActorData _actor_data) {
        if (false == _actorDataFilter.IsValidActor(_actor_data))
            return false;

        if (IsIgnoreCurTeamMember()) {
            // This looks up the current team on each call; with no current team, nobody is
            // excluded.
            BattleTeam _team = BattleTeamMgr.GetCurrentBattleTeam();
            if (null != _team && _team.IsExistMember(_actor_data))
                return false;
        }

        return true;
    }

    bool IsIgnoreProfileActor() {
        // Each of these tests returns true when its flag bit is set in _ignoreActorFilter.
        return !(0 == (_ignoreActorFilter & ActorIgnoreFilter.ProfileActor));
    }

    bool IsIgnoreTeamMember() {
        return !(0 == (_ignoreActorFilter & ActorIgnoreFilter.ExistsTeam));
    }

    bool IsIgnoreCurTeamMember() {
        return !(0 == (_ignoreActorFilter & ActorIgnoreFilter.CurrentTeam));
    }

    void OnAddedActorData(ActorData _actor_data) {
        // A single addition goes to its sorted position, so no full sort is needed.
        InsertActor(_actor_data);
    }

    void OnRemovedActorData(ActorData _actor_data) {
        RemoveActor(_actor_data);
    }

    void OnChangedLevel(ActorData _actor_data, int _before_level, int _new_level) {
        // A level change can move an entry under the current comparer, so the whole list is
        // re-sorted and the handler is notified.
        Sort();
    }

    void OnChangedProfileActor(ActorData _actor_data) {
        // Profile and team changes can alter which actors are valid, so the list is rebuilt only
        // when useAutoReload is set and left as is otherwise.
        if (useAutoReload)
            ReloadActorList(true);
    }

    void OnChangedBattleTeamIndex(BattleTeamType _team_type, int _team_index) {
        if (useAutoReload)
            ReloadActorList(true);
    }

    void OnChangedBattleTeam(BattleTeamType _team_type) {
        if (useAutoReload)
            ReloadActorList(true);
    }
}
