using GDS_ClientDefine;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 캐릭터 슬롯의 데이터 클래스
/// </summary>
public struct ActorSlotData
{
    /// <summary>
    /// 캐릭터 데이터
    /// </summary>
    public ActorData actorData { get; private set; }

    /// <summary>
    /// 캐릭터 데이터 스크립트
    /// </summary>
    public GDS_Actor actorScript { get; private set; }

    /// <summary>
    /// 캐릭터 레벨
    /// </summary>
    public int level { get; private set; }

    /// <summary>
    /// 각성 레벨
    /// </summary>
    public int awakeLevel { get; private set; }

    /// <summary>
    /// 캐릭터 변신 카운트
    /// </summary>
    public int transCount { get; private set; }

    /// <summary>
    /// 캐릭터 ID
    /// </summary>
    public int actorID { get; private set; }

    /// <summary>
    /// 리더스킬 ID
    /// </summary>
    public int LeaderSkillID { get; private set; }

    /// <summary>
    /// 캐릭터가 고대신 여부
    /// </summary>
    public bool isAncientGod { get; private set; }

    /// <summary>
    /// 캐릭터의 RectTransform
    /// </summary>
    public RectTransform rectTransform { get; set; }

    /// <summary>
    /// 캐릭터 슬롯 데이터 정보 설정
    /// </summary>
    /// <param name="_actor_data"> 캐릭터의 데이터 정보 </param>
    public void SetData(ActorData _actor_data)
    {
        // Clear runs first so a null argument, or data without a script, leaves no values from the
        // previous actor behind.
        Clear();

        if (null != _actor_data)
        {
            actorData = _actor_data;

            level = _actor_data.actorLevel;
            awakeLevel = _actor_data.awakenLevel;
            transCount = _actor_data.transCount;
            LeaderSkillID = _actor_data.leaderSkill;

            // Without a script, actorID stays 0 and isAncientGod stays false even though level and
            // counts were copied.
            if (null != _actor_data.actorScript)
            {
                actorScript = _actor_data.actorScript;

                actorID = actorScript.ID;

                isAncientGod = actorScript.IsAncientGod;
            }
        }
    }

    /// <summary>
    /// 캐릭터 슬롯 데이터 정보 설정
    /// </summary>
    /// <param name="_script"> 캐릭터 스크립터 </param>
    /// <param name="_level"> 캐릭터의 레벨 </param>
    /// <param name="_trans_count"> 캐릭터의 변신 카운트 </param>
    /// <param name="_leader_skill_id"> 캐릭터의 리더 스킬 id </param>
    public void SetData(GDS_Actor _script, int _level, int _awake_level, int _trans_count, int _leader_skill_id)
    {
        // Level and counts are copied even when the script is null; only the script-derived ID and
        // ancient-god flag depend on it.
        Clear();

        level = _level;
        awakeLevel = _awake_level;
        transCount = _trans_count;
        LeaderSkillID = _leader_skill_id;

        if (null != _script)
        {
            actorScript = _script;

            actorID = actorScript.ID;

            isAncientGod = actorScript.IsAncientGod;
        }
    }

    /// <summary>
    /// 초기화
    /// </summary>
    public void Clear()
    {
        // This is a struct, so Clear resets only the copy it is called on; callers must call it on
        // the stored field, not on a returned copy.
        actorData = null;
        actorScript = null;
        level = 0;
        awakeLevel = 0;
        transCount = 0;
        actorID = 0;
        LeaderSkillID = 0;
        isAncientGod = false;
    }
}

/// <summary>
/// 캐릭터슬롯 요약
///
/// - 데이터 클래스 ActorSlotData를 가진다.
/// - 캐릭터 슬롯의 기능성 UI를 제어하는 공통 클래스
/// - 슬롯의 캐릭터 이미지, 레벨, 티어, 각성등급, 슬롯보더 등을 제어
/// - ESlotBorderType에 따른 슬롯보더 처리
/// </summary>
public partial class ActorSlot : MonoBehaviour
{
    public UIAssetIcon  actorImage;                             ///< 캐릭터 이미지
    public Text         actorLevelText;                         ///< 레벨 텍스트
    public GameObject   levelMaxObj;                            ///< 레벨 맥스 배경
    public ActorClassUI actorClassUI;                           ///< 캐릭터 클래스정보 UI
    public ActorGradeUI actorGradeUI;                           ///< 캐릭터의 티어정보 UI
    public GameObject   _ExpMulti;
    public GameObject   _WakeUPView;


    public GameObject     defaultBorder;                            ///< 기본 슬롯 보더 UI
    public GameObject     leaderBorder;                             ///< 리더스킬 슬롯 보더 UI (변신카운트 UI를 포함)
    public GameObject[]   leaderTransArray;                         ///< 리더스킬 슬롯의 변신카운트 UI
    public GameObject     godBorder;                                ///< 고대신 슬롯 보더 UI (변신카운트 UI를 포함)
    public GameObject[]   godTransArray;                            ///< 고대신 슬롯의 변신카운트 UI

    /// <summary>
    /// Kept as a field so SetData and Clear mutate this slot's own copy of the struct in place.
    /// </summary>
    public ActorSlotData  slotData;

    public AccessorySlotData accessorySlotData;                     ///< 악세사리 슬록 정보

    protected string      _curActorIconPath;                        ///< 캐릭터 이미지 Path

    private Text _WakeUPViewText;


    /// <summary>
    /// 초기화
    /// </summary>
    /// <param name="_actor_data"> 캐릭터 데이터 </param>
    public virtual void Init(ActorData _actor_data, bool IsExpMulti = false, bool IsAwakeUp = false, float _ProbPoint = 0.0f)
    {
        if (null != _actor_data)
        {
            // The script overload draws the image, class, grade, border and level; SetData is then
            // called again with the full ActorData so actorData is also kept.
            Init(_actor_data.actorScript, _actor_data.actorLevel, _actor_data.actorMaxLevel, _actor_data.transCount, _actor_data.leaderSkill, _actor_data.awakenLevel);

            slotData.SetData(_actor_data);

            if( null != _ExpMulti )
            {
                // The awakening view takes priority: the exp multiplier marker is shown only when
                // IsAwakeUp is false.
                bool IsActive = IsAwakeUp ? false : IsExpMulti;
                _ExpMulti.SetActive(IsActive);
            }

            if(null != _WakeUPView)
            {
                _WakeUPView.SetActive(IsAwakeUp);
                if (true == IsAwakeUp)
                {
                    // The Text lookup is cached after the first successful search and reused on
                    // later calls.
                    if( null == _WakeUPViewText )
                        _WakeUPViewText = _WakeUPView.GetComponentInChildren<Text>();

                    if( null != _WakeUPViewText )
                    {
                        // The chance is shown as given with a percent sign, so 12.5f displays as
                        // "12.5%"; no scaling to percent is applied.
                        string ProbPoint = string.Format("{0}%", _ProbPoint);

                        _WakeUPViewText.text = ProbPoint;
                    }
                }
            }

            return;
        }

        Clear();
    }

    /// <summary>
    /// 초기화
    /// </summary>
    /// <param name="_battle_actor_data"> 전투 캐릭터 데이터 </param>
    public virtual void Init(BattleActorData _battle_actor_data)
    {
        // BattleActorData has no ActorData, so slotData.actorData stays null on this path.
        Init(_battle_actor_data.actorID, _battle_actor_data.actorLevel, _battle_actor_data.actorMaxLevel, _battle_actor_data.transCount, _battle_actor_data.leaderSkill, _battle_actor_data.awakeLevel);
    }

    /// <summary>
    /// 초기화
    /// </summary>
    /// <param name="_actor_id"> 캐릭터 ID </param>
    public virtual void Init(int _actor_id, int _actor_level, int _actor_max_level, int _trans_count = 0, int _leader_skill = 0, int awakelevel = 0)
    {
        Init(GameDataSheetManager.GetData<GDS_Actor>(_actor_id), _actor_level, _actor_max_level, _trans_count, _leader_skill, awakelevel);
    }

    /// <summary>
    /// 초기화
    /// </summary>
    /// <param name="_script"> 캐릭터 스크립트 </param>
    public virtual void Init(GDS_Actor _script, int _actor_level, int _actor_max_level, int _trans_count = 0, int _leader_skill = 0, int awakelevel = 0, bool _isEnemy = false)
    {
        if (null != _script)
        {
            slotData.SetData(_script, _actor_level, awakelevel, _trans_count, _leader_skill);

            if (null != actorImage)
            {
                actorImage.LoadImage(_script.IconPath, true);
            }

            SetClass(_script.ClassType, _script.ElementType);

            SetGrade(_script.Grade, awakelevel);

            // Border choice depends on the script's ancient-god flag, which wins over a leader
            // skill.
            SetSlotBorder(_leader_skill, _trans_count, _script.IsAncientGod);

            SetLevel(_actor_level, _isEnemy);
        }
        else
        {
            Clear();
        }
    }

    /// <summary>
    /// Every border is disabled first, so exactly one border or transform-count element is active
    /// after the call.
    /// </summary>
    protected void SetSlotBorder(int _leader_skill, int _trans_count, bool _is_ancient_god)
    {
        DisableSlotBorder();

        if (_is_ancient_god)
        {
            SetActiveTransBorder(_trans_count, godBorder, godTransArray);
        }
        else if (0 < _leader_skill)
        {
            SetActiveTransBorder(_trans_count, leaderBorder, leaderTransArray);
        }
        else
        {
            SetActive(defaultBorder, true);
        }
    }

    private void SetActiveTransBorder(int _trans_count, GameObject _border, GameObject[] _trans_array)
    {
        // A transform count replaces the plain border: count 2 activates only element 1 of the
        // array and leaves the border itself hidden.
        if (0 < _trans_count)
        {
            if (null != _trans_array)
            {
                int index = _trans_count - 1;

                // Counts beyond the array length show nothing at all, not even the plain border.
                if (0 <= index && index < _trans_array.Length)
                {
                    SetActive(_trans_array[index], true);
                }
            }
        }
        else
        {
            SetActive(_border, true);
        }
    }

    private void DisableSlotBorder()
    {
        SetActive(defaultBorder, false);
        SetActive(leaderBorder, false);
        SetActive(godBorder, false);

        if (null != leaderTransArray)
        {
            for (int i = 0, count = leaderTransArray.Length; i < count; ++i)
            {
                SetActive(leaderTransArray[i], false);
            }
        }

        if (null != godTransArray)
        {
            for (int i = 0, count = godTransArray.Length; i < count; ++i)
            {
                SetActive(godTransArray[i], false);
            }
        }
    }

    /// <summary>
    /// 레벨 UI 제어 : 최대 레벨이면 맥스 배경, 아니면 레벨 텍스트 (적은 언제나 레벨 텍스트)
    /// </summary>
    protected void SetLevel(int _actor_level, bool _isEnemy)
    {
        CloseActiveLevelObj();

        if (false == _isEnemy && null != slotData.actorScript && slotData.actorScript.LevelMax <= _actor_level)
        {
            SetActive(levelMaxObj, true);
        }
        else if (null != actorLevelText)
        {
            SetActive(actorLevelText.gameObject, true);
            actorLevelText.text = _actor_level.ToString();
        }
    }

    private void CloseActiveLevelObj()
    {
        SetActive(levelMaxObj, false);

        if (null != actorLevelText)
        {
            SetActive(actorLevelText.gameObject, false);
        }
    }

    /// <summary>
    /// 캐릭터의 클래스 UI 제어
    /// </summary>
    /// <param name="_actor_class"> 캐릭터의 클래스 </param>
    /// <param name="_actor_element"> 캐릭터의 엘리먼트 </param>
    protected void SetClass(GDE_ActorClass _actor_class, GDE_ActorElement _actor_element)
    {
        if (null != actorClassUI)
        {
            SetActive(actorClassUI.gameObject, true);

            actorClassUI.SetClassImage(_actor_class, _actor_element);
        }
    }

    /// <summary>
    /// 캐릭터의 티어 UI 제어
    /// </summary>
    /// <param name="_grade"> 캐릭터의 등급 </param>
    protected void SetGrade(int _grade, int awakelevel = 0)
    {
        if (null != actorGradeUI)
        {
            SetActive(actorGradeUI.gameObject, true);

            actorGradeUI.SetGrade(_grade, awakelevel, false);
        }
    }

    /// <summary>
    /// 오브젝트 활성화/비활성화 제어
    /// </summary>
    /// <param name="_obj"> 대상 오브젝트 </param>
    /// <param name="_active"> 활성화여부 </param>
    protected void SetActive(GameObject _obj, bool _active)
    {
        if (null != _obj)
        {
            // Calling SetActive only on a change avoids redundant enable and disable callbacks on
            // the object.
            if (_obj.activeSelf != _active)
            {
                _obj.SetActive(_active);
            }
        }
    }

    /// <summary>
    /// 초기화
    /// </summary>
    public virtual void Clear()
    {
        slotData.Clear();

        if (null != actorImage)
        {
            actorImage.UnloadImage();
        }

        if (null != actorClassUI)
        {
            SetActive(actorClassUI.gameObject, false);
        }

        if (null != actorGradeUI)
        {
            SetActive(actorGradeUI.gameObject, false);
        }

        if(null != _ExpMulti )
        {
            _ExpMulti.SetActive(false);
        }

        if(null != _WakeUPView )
        {
            _WakeUPView.SetActive(false);
        }

        DisableSlotBorder();

        CloseActiveLevelObj();
    }



    void Awake()
    {
        // The RectTransform is cached here, so slotData.rectTransform is null before Awake runs.
        slotData.rectTransform = GetComponent<RectTransform>();
    }

    void OnDestroy()
    {
        // The icon is unloaded on destroy so the loaded image is released even if Clear was never
        // called.
        slotData.Clear();

        if (null != actorImage)
        {
            actorImage.UnloadImage();
        }
    }
}
