using UnityEngine;

/// <summary>
/// 길드레이드 보스 환경 스킬 오브젝트 
/// </summary>
public partial class BattleGuildRaidEnvSkillObject : MonoBehaviour
{
    public GameObject skill_name_GO;// 환경 스킬 표시 오브젝트
    public UnityEngine.UI.Text skill_name_text; // 환경 스킬 텍스트
    public Color skill_name_color;//환경 스킬 색상

    public GameObject skill_Icon_GO; // 환경 스킬 버프 아이콘 오브젝트
    public UnityEngine.UI.Image skill_Icon; // 환경 스킬 버프 아이콘
    public UnityEngine.UI.Text skill_count_text; // 환경 스킬 버프 아이콘 스택 수 텍스트

    int _skill_count; // 인게임 발동된 스킬구슬 갯수
    GDS_ClientDefine.GDS_EnvSkill _envSkill; // 보스몬스터 환경 스킬


    BattleHandle_GuildRaid _battleHandle; // 길드 레이드 전투 핸들
    BattleStage_GuildRaid _battlestage;
    bool _fire_env_skill;

    void OnEnable()
    {
        BattleHandle.eventFinishBattle += OnFinishBattle;
        BattleStage_GuildRaid.eventFierBossEvnSkill += OnFireSkill;

        if (null != _battlestage)
        {
            // On re-enable the count is reread from the stage so a buff already stacked reappears.
            _skill_count = _battlestage.BossEnvSkillCount;

            //skill count 가 0이상일경우는 피격되었을때만이기 때문에 그런경우 환경 스킬 레이어 출력
            if (_skill_count > 0)
            {
                SetBuffObject();    // 버프레이어 출력
            }
        }
    }

    void OnDisable()
    {
        BattleHandle.eventFinishBattle -= OnFinishBattle;
        BattleStage_GuildRaid.eventFierBossEvnSkill -= OnFireSkill;
    }

    void Reless()
    {
        _battleHandle = null;
        _battlestage = null;
        _envSkill = null;
        _skill_count = 0;
    }

    /// <summary>
    /// 발동 이벤트
    /// </summary>
    /// <param name="_fire_count">환경스킬 발동 카운트</param>
    void OnFireSkill(int _fire_count)
    {
        _skill_count = _fire_count;

        PrintSkillName(_envSkill);  //환경스킬 레이어 출력
        SetBuffObject();
    }

    void SetBuffObject()
    {
        if (null != skill_Icon_GO && !skill_Icon_GO.activeSelf)
        {
            UIMgr.SetActive(skill_Icon_GO, true);
        }

        if (null != skill_count_text)
        {
            // The stack number is shown only from two stacks; a single stack shows just the icon.
            UIMgr.SetActive(skill_count_text.gameObject, _skill_count > 1);//발동카운트가 1보다 클 경우만 카운트 표시
            skill_count_text.text = _skill_count.ToString();//발동카운트
        }
    }

    void OnFinishBattle(BattleFinishType _finish_type)
    {
        // References are dropped when the battle ends so the next battle starts from zero.
        Reless();
    }

    /// <summary>
    /// 발동한 환경 스킬 이름을 잠시 띄운다.
    /// </summary>
    void PrintSkillName(GDS_ClientDefine.GDS_EnvSkill _env_skill)
    {
        if (null == _env_skill)
            return;

        if (null != skill_name_text)
        {
            skill_name_text.text = LocalizeMgr.GetLocalizeString(_env_skill.InName);
            skill_name_text.color = skill_name_color;
        }

        if (null != skill_name_GO)
        {
            UIMgr.SetActive(skill_name_GO, true);
            StopCoroutine("OnProcess_HideSkillName");
            StartCoroutine("OnProcess_HideSkillName");
        }
    }

    System.Collections.IEnumerator OnProcess_HideSkillName()
    {
        yield return new WaitForSeconds(2.0f);
        UIMgr.SetActive(skill_name_GO, false);
    }
}
