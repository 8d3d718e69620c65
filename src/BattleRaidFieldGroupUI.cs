/*
 * Shows a raid boss's image, HP bar, abilities and skill slots for one battle stage. Init binds to
 * a stage and applies the boss UI at once if the boss exists, or otherwise waits for the stage's
 * actor-created event. Clear clears the boss widgets, unhooks the event and hides the object.
 */
using UnityEngine;

/// <summary>
/// 레이드 필드에서 표시될 UI
/// </summary>
public partial class BattleRaidFieldGroupUI : MonoBehaviour
{
    public UIAssetIcon bossImage;                       // 보스 이미지
    public BossHPBarUI bossHPBar;                       // 보스 체력바
    public ActorAbilityGroup bossAbilityGroup;          // 보스 능력치
    public BattleBossSkillSlotGroup bossSkillSlotGroup; //보스스킬 슬롯

    BattleStage _battleStage;

    public void Init(BattleStage _battle_stage)
    {
        // Passing the stage that is already bound does nothing, so repeated Init calls neither
        // rebind nor re-initialise the widgets.
        if (_battleStage != _battle_stage)
        {
            Clear();

            _battleStage = _battle_stage;

            // add event handlers
            if (null != _battleStage)
            {
                if (!gameObject.activeSelf)
                {
                    gameObject.SetActive(true);
                }

                if (null != _battleStage.bossActor)
                {
                    ApplyBossUI(_battleStage.bossActor);
                }
                else
                {
                    // Until a boss exists, OnCreatedActor checks each created actor and applies
                    // the UI only for a boss.
                    _battleStage.eventCreatedActor += OnCreatedActor;
                }

                SetBossImage();
            }
        }
    }

    public void Clear()
    {
        if (null != _battleStage)
        {
            ClearBossUI();
            // Removing the handler has no effect when it was never added, which is the case when
            // the boss already existed at Init.
            _battleStage.eventCreatedActor -= OnCreatedActor;
            _battleStage = null;
        }

        if (gameObject.activeSelf)
        {
            gameObject.SetActive(false);
        }
    }

    void OnCreatedActor(Actor _actor)
    {
        if (_actor.isBossActor)
        {
            ApplyBossUI(_actor);
        }
    }

    void ApplyBossUI(Actor _actor)
    {
        if (null != _actor && _actor.isBossActor)
        {
            if (null != bossHPBar)
            {
                bossHPBar.Init(_actor);
            }

            if (null != bossAbilityGroup)
            {
                bossAbilityGroup.Init(_actor);
            }

            if (null != bossSkillSlotGroup)
            {
                bossSkillSlotGroup.Init(_actor);
            }
        }
    }

    void ClearBossUI()
    {
        if (null != bossHPBar)
        {
            bossHPBar.Clear();
        }

        if (null != bossAbilityGroup)
        {
            bossAbilityGroup.Clear();
        }

        if (null != bossSkillSlotGroup)
        {
            bossSkillSlotGroup.Clear();
        }
    }

    /// <summary>
    /// 보스 이미지: 지금 전투 보스의 아이콘.
    /// </summary>
    void SetBossImage()
    {
        if (null == bossImage || null == _battleStage)
            return;

        Actor boss = _battleStage.bossActor;
        // Read when Init runs: if there is no boss yet, the image is unloaded.
        if (null != boss)
            bossImage.LoadImage(boss.actorScript.IconPath);
        else
            bossImage.UnloadImage();
    }
}
