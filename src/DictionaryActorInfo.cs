/*
 * Shows one hero of the collection dictionary: its localized name, its skills through
 * skillSlotGroup and its model through the lobby's LobbyExtendArea_Dictionary. It also lets the
 * player step to the previous or next collection entry, wrapping around at both ends. Init is the
 * single entry point. The prev/next buttons go through FindCollection to learn which entry the
 * current hero belongs to, then TryActorInfo loads the neighbouring entry's actor and calls Init
 * again. While enabled, the panel listens to ActorDataMgr.eventChangedActorScript and holds one
 * handler on GameMgr's escape stack; OnDisable removes both.
 */
using UnityEngine;
using GDS_ClientDefine;
using UnityEngine.UI;

/// <summary>
/// [ 도감 ] 용병정보.
/// </summary>
public partial class DictionaryActorInfo : MonoBehaviour
{
    /// <summary> 첫번째 컬렉션의 ID. </summary>
    private const int _firstCollectionID = 1;
    public LocalizeString topTitleText;
    public DictionarySkillSlotGroup skillSlotGroup;
    public DictionarySelectedActorInfo actorStatusInfo;
    public Text    actorName;

    public GameObject actorListObj;

    /// <summary>
    /// The hero on show. FindCollection matches it against the collection sheet, so prev/next does
    /// nothing before the first Init.
    /// </summary>
    private GDS_ClientDefine.GDS_Actor  _actorScript = null;
    /// <summary>
    /// Highest collection ID. Every Init recomputes it, and it is both the wrap target of prev and
    /// the upper bound of next.
    /// </summary>
    private int     _lastCollectionID = 0;
    private LobbyExtendArea_Dictionary  _extendArea = null;

    // 이전 인포
    void TryPrevActorInfo(GDS_Collection_Hero _collection_script)
    {
        if (_collection_script == null)
            return;

        if (this.actorStatusInfo != null)
            this.actorStatusInfo.isChangedGrade = false;

        // IDs are treated as starting at 1: from entry 1, prev_id is 0, so the step wraps to
        // _lastCollectionID.
        var prev_id = _collection_script.ID - 1;
        if (0 < prev_id)
            TryActorInfo(prev_id);
        else
            TryActorInfo(_lastCollectionID);
    }

    // 다음 인포
    void TryNextActorInfo(GDS_Collection_Hero _collection_script)
    {
        if (_collection_script == null)
            return;

        if (this.actorStatusInfo != null)
            this.actorStatusInfo.isChangedGrade = false;

        var next_id = _collection_script.ID + 1;
        // With IDs 1 to 5, next from 5 gives 6, which is past the last ID, so it wraps to entry 1.
        if (next_id <= _lastCollectionID)
            TryActorInfo(next_id);
        else
            TryActorInfo(_firstCollectionID);
    }

    // 같은 용병 다른 성급
    void OnChangedActorScript(GDS_ClientDefine.GDS_Actor _actor_script)
    {
        Init(_actor_script, 0);
    }

    void OnEscapeProcess()
    {
        if(null != _extendArea)
        {
            // Unloads the model that Init loaded before swapping back to the list view.
            _extendArea.UnloadActor();
        }

        UIMgr.SetActive(this.gameObject, false);
        UIMgr.SetActive(actorListObj, true);
    }

    void SetTextTitle(string _local_key)
    {
        if (null != topTitleText)
        {
            topTitleText.SetLocaleKey(_local_key);
        }
    }

    void OnEnable()
    {
        SetTextTitle("ui_collection_hero_preview");

        ActorDataMgr.eventChangedActorScript += OnChangedActorScript;
        // Paired with PopEscapeFunc in OnDisable, so the escape handler is registered only while
        // the panel is enabled.
        GameMgr.PushEscapeFunc(OnEscapeProcess);
    }

    /// <summary>
    /// Shows one hero of the dictionary: its name, skills and model. _grade is the grade the
    /// dictionary card showed (0 keeps the script's own).
    /// </summary>
    public void Init(GDS_ClientDefine.GDS_Actor _actor_script, int _grade)
    {
        if (_actor_script == null)
            return;

        _actorScript = _actor_script;
        // Reset and rescanned on each call, so the wrap bound follows the sheet as it is whenever
        // a hero is shown.
        _lastCollectionID = 0;
        foreach (GDS_Collection_Hero collection in GameDataSheetManager.GetReader<GDS_ClientReader.GDS_Collection_HeroMgr>().DataList.Values)
        {
            if (_lastCollectionID < collection.ID)
                _lastCollectionID = collection.ID;
        }

        if (null != actorName)
            actorName.text = LocalizeMgr.GetLocalizeString(_actor_script.InName);

        if (null != skillSlotGroup)
            skillSlotGroup.Init(_actor_script);

        // Looked up once with FindObjectOfType and cached. If none exists, the model step is
        // skipped and the lookup is retried on the next Init.
        if (null == _extendArea)
            _extendArea = FindObjectOfType<LobbyExtendArea_Dictionary>();

        if (null != _extendArea)
            _extendArea.LoadActor(_actor_script);
    }

    /// <summary>
    /// Shows the hero of a dictionary entry.
    /// </summary>
    void TryActorInfo(int _collection_id)
    {
        // An ID with no sheet row, or a row whose actor is missing, leaves the current hero on
        // show.
        GDS_Collection_Hero collection = GameDataSheetManager.GetData<GDS_Collection_Hero>(_collection_id);
        if (collection != null)
        {
            GDS_ClientDefine.GDS_Actor actor_script = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Actor>(collection.Collection_ActorID);
            if (actor_script != null)
                Init(actor_script, actor_script.Grade);
        }
    }

    /// <summary>
    /// Linear scan for the first collection row whose Collection_ActorID equals the shown hero's
    /// ID. It returns null when nothing is shown or no row matches, and then prev/next does
    /// nothing.
    /// </summary>
    GDS_Collection_Hero FindCollection()
    {
        if (_actorScript == null)
            return null;

        foreach (GDS_Collection_Hero collection in GameDataSheetManager.GetReader<GDS_ClientReader.GDS_Collection_HeroMgr>().DataList.Values)
        {
            if (collection.Collection_ActorID == _actorScript.ID)
                return collection;
        }
        return null;
    }

    // 이전/다음 버튼
    public void OnClickPrev()
    {
        TryPrevActorInfo(FindCollection());
    }

    public void OnClickNext()
    {
        TryNextActorInfo(FindCollection());
    }

    void OnDisable()
    {
        ActorDataMgr.eventChangedActorScript -= OnChangedActorScript;
        GameMgr.PopEscapeFunc(OnEscapeProcess);
    }
}
