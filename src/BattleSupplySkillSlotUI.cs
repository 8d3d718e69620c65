/*
 * Shows the expedition supply skill chosen for the run. OnEnable reads it from the expedition
 * battle handler, restores the remaining cooldown and subscribes to the fire event. Update counts
 * the cooldown down while the stage is playing, writes it back to the handler and animates the
 * cooling overlay toward the new ratio. ableSkill is shown once the cooldown reaches zero.
 * OnFireSupplySkill executes the supply only while playing and off cooldown, and the fire event
 * resets the cooldown to the script's full value.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

//Defense 모드의 서포트 스킬 슬롯
public class BattleSupplySkillSlotUI : MonoBehaviour
{
    public SpriteList           prefabSupplyList;
    public Image                supply_icon;
    public Image                supply_cooling;
    public Text                 supply_name;
    public Text                 supply_level;
    public GameObject           ableSkill;

    BattleHandle_Expedition     handle = null;
    BattleStage                 battleStage = null;

    GDS_ClientDefine.GDS_ExpeditionSupply supply_script;                //User Supply Script

    /// <summary>
    /// Seconds left before the supply can fire again; 0 means ready.
    /// </summary>
    float                       remain_cooltime = 0;
    float                       total_cooltime = 0;

    float                       _startCoolingRatio = 0.0f;
    float                       _goalCoolingRatio = 0.0f;
    private IEnumerator         _cool_process = null;

    /// <summary>
    /// Shows the supply chosen for the expedition; its cooldown goes on from where the last stage
    /// left it.
    /// </summary>
    private void OnEnable()
    {
        handle = BattleHandle.GetCurrentBattleHandler<BattleHandle_Expedition>();
        battleStage = BattleMgr.instance.GetCurrentStage();
        if (null == handle || null == handle.selectedSupply)
            return;

        supply_script = handle.selectedSupply;
        total_cooltime = supply_script.Cooltime;
        remain_cooltime = handle.lastSupplyCooltime;
        SetIcon(supply_script.SupplyType);
        SetName(LocalizeMgr.GetLocalizeString(supply_script.InName));
        SetLevel(supply_script.SupplyLevel);
        SupplySkill.eventFiredSupplySkill += OnFiredSupplySkill;
    }

    private void OnDisable()
    {
        SupplySkill.eventFiredSupplySkill -= OnFiredSupplySkill;
        // Cleared so that the next UpdateCooltime starts a new coroutine.
        _cool_process = null;
    }    

    public void Update()
    {
        if (battleStage != null && battleStage.IsPlaying)
        {
            if (remain_cooltime > 0)
            {
                remain_cooltime -= Time.deltaTime;
                if (remain_cooltime < 0) remain_cooltime = 0;

                // The value is stored truncated to whole seconds, so 4.7 seconds left is saved as
                // 4 and a later OnEnable resumes from 4.
                handle.lastSupplyCooltime = (int)remain_cooltime;
                UpdateCooltime();
            }

           
            bool isCoolTime = remain_cooltime > 0.0f;           // 서포트 스킬 쿨타임 상태
            UIMgr.SetActive(ableSkill, !isCoolTime);      
        }
    }

    void UpdateCooltime()                   //Supply Skill Cooltime Operation UI Update
    {
        _goalCoolingRatio = ExtendMath.GetRatio(remain_cooltime, 0.0f, total_cooltime);

        // Only one cooling coroutine runs at a time. Later calls just move _goalCoolingRatio,
        // which the running loop reads every frame.
        if (null == _cool_process)
        {
            _cool_process = Process_Cooling();
            StartCoroutine(_cool_process);
        }
    }

    /// <summary>
    /// Lerps the fill from its current value to the goal over about 0.2 seconds, because factor
    /// grows by 5 per second. It then snaps to the goal and clears _cool_process so that
    /// UpdateCooltime can start another run.
    /// </summary>
    IEnumerator Process_Cooling()
    {
        if (null != supply_cooling)
        {
            _startCoolingRatio = supply_cooling.fillAmount;

            float factor = 0f;
            while (factor < 1f)
            {
                yield return null;
                factor += Time.deltaTime * 5f;
                float curValue = ExtendMath.Lerp(_startCoolingRatio, _goalCoolingRatio, factor);

                supply_cooling.fillAmount = ExtendMath.Clamp01(curValue);
            }

            supply_cooling.fillAmount = _startCoolingRatio = _goalCoolingRatio;
        }

        _cool_process = null;
    }

    void SetIcon(GDE_SupplyType type)           //Set Supply Skill Icon
    {
        // The sprite index is the supply type's integer value.
        if (supply_icon != null && prefabSupplyList != null )
            supply_icon.sprite = prefabSupplyList.GetSprite((int)type);
    }

    void SetName(string name)                   //Set Supply Skill Name
    {        
        if (supply_name != null) supply_name.text = name; 
    }

    void SetLevel(int level)                    //Set Supply Skill Level
    {
        if (supply_level != null)
        {
            // Shows the fixed label instead of the number when the handler reports this type and
            // level as the maximum.
            string text = handle.IsSupply_MaxLevel(supply_script.SupplyType, supply_script.SupplyLevel) ? "最大" : level.ToString();
            supply_level.text = text;
        }
    }


    public void OnFireSupplySkill()                 //Supply Skill Fire
    {
        if (null == battleStage)
            return;

        if (!battleStage.IsPlaying)     // 전투 중이 아닐 때는 쿨 도는필요 없음.
            return;

        if (remain_cooltime > 0.0f)     // 쿨타임이 아직 끝나지 않았으면,
            return;

        SupplySkill.Execute(supply_script);
    }

    /// <summary>
    /// Resets to the full cooldown for any fired supply; supply_id is not compared.
    /// </summary>
    void OnFiredSupplySkill(int supply_id)
    {
        remain_cooltime = supply_script.Cooltime;       
    }
}
