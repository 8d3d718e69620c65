using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 원정전 필드에서 쓰이는 환경스킬 사용 UI 처리
/// </summary>
public class BattleExpeditionEnvSkillObject : MonoBehaviour
{
    public GameObject skill_name_GO; //환경 스킬 표시 오브젝트
    public UnityEngine.UI.Text skill_name_text; // 환경 스킬 텍스트
    public Color skill_name_good_color;     // 환경 스킬 종류별 컬러 이로움
    public Color skill_name_bad_color;      // 환경 스킬 종류별 컬러 해로움

    BattleHandle_Expedition _battleHandle;
    BattleStage_Expedition _battleStage;

    GDS_ClientDefine.GDS_ExpeditionStage _stage_script; // 원정전 스테이지 정보
    float _remain_cooltime; // 환경스킬 쿨타임 저장


    // 스테이지당 환경 스킬은 최대 2개까지 존재하므로 리스트에 각각 저장
    List<int> _env_skill_list = new List<int>();

    void OnEnable()
    {
        _battleHandle = BattleHandle.GetBattleHandler(GDE_MapType.Expedition) as BattleHandle_Expedition;
        _battleStage = BattleMgr.instance.GetCurrentStage() as BattleStage_Expedition;
        EnvSkill.eventFiredEnvSkill += OnFiredEnvSkill;
        if (null != _battleStage)
        {
            _battleStage.eventChangedBattleField += OnChangedFieldIndex;
        }

        Init();
    }

    void OnDisable()
    {
        // Both event subscriptions are removed before references are cleared, since Release nulls
        // _battleStage.
        EnvSkill.eventFiredEnvSkill -= OnFiredEnvSkill;
        if (null != _battleStage)
        {
            _battleStage.eventChangedBattleField -= OnChangedFieldIndex;
        }

        Release();
    }

    /// <summary>
    ///  필드 변경 이벤트
    /// </summary>
    /// <param name="_cur_field_index"></param>
    /// <param name="_max_field_count"></param>
    void OnChangedFieldIndex(int _cur_field_index, int _max_field_count)
    {
        // Each field change rerolls the first trigger time and rebuilds the skill list from the
        // current stage.
        Init();
    }

    /// <summary>
    /// 최초 환경스킬 랜덤 발생 시간 및 환경스킬 리스트 셋팅
    /// </summary>
    void Init()
    {
        if (null == _battleHandle)
        {
            return;
        }

        _stage_script = _battleHandle.curExpeditionStage;
        if (null == _stage_script)
        {
            return;
        }

        // The first trigger falls between 1 and the stage's EnvSkillDelay seconds.
        _remain_cooltime = RandomizerBattle.Rand(1, _stage_script.EnvSkillDelay); // 최초 환경 스킬 발동 시간은 1 ~ 최대 쿨타임 사이 랜덤

        //환경 스킬 리스트 셋팅
        EnvSkillListup();
    }

    /// <summary>
    /// 참조 해제
    /// </summary>
    void Release()
    {
        _stage_script = null;
        _battleHandle = null;
        _battleStage = null;
    }

    void Update()
    {
        if (null != _battleStage && _battleStage.IsPlaying)
        {
            if (_remain_cooltime > 0.0f)
            {
                _remain_cooltime -= Time.deltaTime;
                // The timer fires only when it goes below zero; once at zero it stays idle until
                // FireEnvSkill resets it.
                if (_remain_cooltime < 0.0f)
                {
                    _remain_cooltime = 0.0f;

                    FireEnvSkill();
                }
            }
        }
    }

    /// <summary>
    /// 환경스킬 리스트 셋팅
    /// </summary>
    void EnvSkillListup()
    {
        _env_skill_list.Clear();

        // Ids of zero or less mean no skill, so the list holds zero, one or two entries.
        if (_stage_script.EnvSkill1 > 0)    // 환경 스킬1 id
        {
            _env_skill_list.Add(_stage_script.EnvSkill1);
        }
        if (_stage_script.EnvSkill2 > 0)    // 환경 스킬2 id
        {
            _env_skill_list.Add(_stage_script.EnvSkill2);
        }
    }

    /// <summary>
    /// 셋팅된 환경 스킬 리스트 중 랜덤으로 발동
    /// </summary>
    void FireEnvSkill()
    {
        if (null == _stage_script)
        {
            return;
        }

        // After the first fire the interval is always the full EnvSkillDelay.
        _remain_cooltime = _stage_script.EnvSkillDelay;//원정전 환경스킬 최대 발동쿨타임 테이블 셋팅값

        if (_env_skill_list.Count > 0)
        {
            int length = _env_skill_list.Count - 1;

            // length is the last valid index, so Rand is passed 0..Count-1.
            int obj_id = RandomizerBattle.Rand(0, length);

            EnvSkill.Execute(_env_skill_list[obj_id]);
        }
    }

    /// <summary>
    /// 환경스킬 발동!!
    /// </summary>
    /// <param name="fired_env_skill">발동한 환경 스킬</param>
    void OnFiredEnvSkill(GDS_ClientDefine.GDS_EnvSkill fired_env_skill)
    {
        // 환경스킬 text 표시 다음 진행 위한 활성
        if (null != skill_name_GO && null != skill_name_text)
        {
            StartCoroutine(PrintSkillName(fired_env_skill));
        }
    }

    /// <summary>
    /// 현재 발동된 환경 스킬 스킬명 코루틴 출력
    /// </summary>
    /// <param name="fired_env_skill">발동된 환경 스킬</param>
    /// <returns></returns>
    IEnumerator PrintSkillName(GDS_ClientDefine.GDS_EnvSkill fired_env_skill)
    {
        skill_name_text.text = LocalizeMgr.GetLocalizeString(fired_env_skill.InName);
        skill_name_text.color = Helper_Affect.IsGoodAffect(fired_env_skill.AffectType) ? skill_name_good_color : skill_name_bad_color;
        UIMgr.SetActive(skill_name_GO, true);

        // 2초 동안 표시
        float cur_time = 0.0f;
        // The display lasts as long as the GoTweenFlow on skill_name_GO, which must be present.
        float duration = skill_name_GO.GetComponent<GoTweenFlow>().totalDuration;

        do
        {
            cur_time += Time.deltaTime;
            yield return null;

        }
        while (cur_time < duration);

        UIMgr.SetActive(skill_name_GO, false);
    }
}
