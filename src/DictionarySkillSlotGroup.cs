using UnityEngine;
using GDS_ClientDefine;

public class DictionarySkillSlotGroup : MonoBehaviour
{
    public LobbySkillSlotGroup skillSlotGroup;
    public LobbyAwakeSkillSlotGroup awakeSkillSlotGroup;

    // Script로 Init 하는 이유는 정보 기반은 Script이다. 바꿨을 때 변경의 주체는 Script이고 UI에선 정보만
    // 받는 형식으로 UI 갱신이 되어야 하기 때문에 항상 최신의 정보를 담고 있는 액터 정보를 사용해서 업데이트.
    public void Init(GDS_Actor _actor_script)
    {
        if (_actor_script == null)
            return;

        if (null != skillSlotGroup)
        {
            skillSlotGroup.Init(_actor_script, 0, 0);
        }

        if (null != awakeSkillSlotGroup)
        {
            // Material-class actors have no awakening skills, so that group is hidden for them.
            var is_actor_show = (GDE_ActorClass.Material != _actor_script.ClassType);
            UIMgr.SetActive(awakeSkillSlotGroup.gameObject, is_actor_show);

            if (is_actor_show)
            {
                awakeSkillSlotGroup.Init();
            }
        }
    }

    void OnChangedActorScriptLevel(GDS_Actor _script, int _level)
    {
        if (null != skillSlotGroup)
        {
            // 1 ~ 최대 초월 횟수로 매핑된다.
            // 초월 횟수는 초월 레벨보다 기본 레벨이 높으면 0 이 되면서 갱신 안된다.
            // ActorDataMgr.cs 에서 ActorDataMgr.eventChangedActorScriptLevel 로 데이터 던져줌.
            var cur_trans = 0;
            // Transcendence count for levels above the max level. With a max of 60 and a step of
            // 5, level 67 gives (7/5)+1 = 2, limited to MaxTranscendenceCount.
            if (GameDB.ActorMaxLevel < _level)
            {
                cur_trans = ((_level - GameDB.ActorMaxLevel) / GameDB.IncMaxLevelByTrans) + 1;
                if (GameDB.MaxTranscendenceCount < cur_trans)
                    cur_trans = GameDB.MaxTranscendenceCount;
            }

            // The leader skill is shown only past the max level; passing 0 clears it.
            skillSlotGroup.SetLeaderSkill(_script, (GameDB.ActorMaxLevel < _level) ? _script.LeaderSkill : 0);
            skillSlotGroup.SetTransSkill(_script, cur_trans);
        }
    }

    void OnEnable()
    {
        ActorDataMgr.eventChangedActorScriptLevel += OnChangedActorScriptLevel;
    }
    void OnDisable()
    {
        ActorDataMgr.eventChangedActorScriptLevel -= OnChangedActorScriptLevel;
    }
}
