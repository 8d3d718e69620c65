/*
 * Shows the special-skill banner for one actor. SetData binds the actor, copies its HasSkill data,
 * fills the hero card and name, then hides every skill group through the Unload coroutine.
 * OnSkillGroup picks the player or enemy group whose position matches the number of skills and
 * fills it. OnAutoSkill instead hides both group lists and shows the single boss icon with one
 * skill. Clear, also triggered when a chat window opens, stops coroutines, hides the player and
 * enemy groups and releases the actor.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class BattleSpecialSkill : MonoBehaviour
{

    [SerializeField]
    public ActorSlotUI _actorSlotUI;
    [SerializeField]
    public LocalizeString _actorName;
    [SerializeField]
    public List<GameObject> skillGroupList;
    [SerializeField]
    public List<BattleSpecialSkillGroup> playerSkillIconList;
    [SerializeField]
    public List<BattleSpecialSkillGroup> enemySkillIconList;
    [SerializeField]
    public BattleSpecialSkillGroup bossSkillIcon;

    Actor _owner;
    Animator _aniSpecialSkill;

    List<SkillInfo> _skillInfoList = new List<SkillInfo>();
    /// <summary>
    /// Replaced by the bound actor's HasSkill in SetData; the groups look up skill icons in it.
    /// </summary>
    ActorHasSkill hasSkill = new ActorHasSkill();
    public void SetData(Actor actor)
    {
        if (null == actor)
            return;

        _owner = actor;

        hasSkill = _owner.actorSkill.HasSkill;

        InitSpecialSkillImage();

        if (null == _aniSpecialSkill)
        {
            _aniSpecialSkill = GetComponent<Animator>();
        }

        // Stops an earlier Unload that may still be waiting, then starts a new one.
        StopAllCoroutines();
        StartCoroutine(Unload());
    }

    /// <summary>
    /// The group index is the skill count minus one, so three skills select the third group (index
    /// 2). A null or empty list returns at once. A count larger than the group list shows no group
    /// but still hides the boss icon.
    /// </summary>
    void OnSkillGroup(bool isPlayer, List<GDS_ClientDefine.GDS_SpecialSkill> skillList)
    {
        if (skillList == null || skillList.Count == 0)
            return;

        if (isPlayer)
        {
            if (playerSkillIconList != null)
            {
                if (skillList != null)
                {
                    int _index = skillList.Count - 1;
                    if (_index < playerSkillIconList.Count)
                    {
                        playerSkillIconList[_index].gameObject.SetActive(true);
                        playerSkillIconList[_index].SetSkillList(_owner, hasSkill, skillList);
                    }
                }
                    
            }
        }
        else
        {
            if (enemySkillIconList != null)
            {
                if (skillList != null)
                {
                    int _index = skillList.Count - 1;
                    if (_index < enemySkillIconList.Count)
                    {
                        enemySkillIconList[_index].gameObject.SetActive(true);
                        enemySkillIconList[_index].SetSkillList(_owner, hasSkill, skillList);
                    }

                }
            }
        }

        if (null != bossSkillIcon)
            bossSkillIcon.gameObject.SetActive(false);
    }

    /// <summary>
    /// Hides every player and enemy group and then shows the boss icon with this one skill; a null
    /// boss icon leaves nothing visible.
    /// </summary>
    void OnAutoSkill(GDS_ClientDefine.GDS_Skill _skill)
    {
        if (null != playerSkillIconList)
        {
            for (int i = 0; i < playerSkillIconList.Count; i++)
                playerSkillIconList[i].gameObject.SetActive(false);
        }

        if (null != enemySkillIconList)
        {
            for (int i = 0; i < enemySkillIconList.Count; i++)
                enemySkillIconList[i].gameObject.SetActive(false);
        }

        if (null != bossSkillIcon)
        {
            bossSkillIcon.gameObject.SetActive(true);
            bossSkillIcon.SetAutoSkill(_owner, hasSkill, _skill);
        }
    }

    /// <summary>
    /// Hides player, enemy and boss groups right away, then waits one second before the coroutine
    /// ends.
    /// </summary>
    System.Collections.IEnumerator Unload()
    {
        foreach (BattleSpecialSkillGroup skillgroup in playerSkillIconList)
            skillgroup.gameObject.SetActive(false);

        foreach (BattleSpecialSkillGroup skillgroup in enemySkillIconList)
            skillgroup.gameObject.SetActive(false);

        if (null != bossSkillIcon)
            bossSkillIcon.gameObject.SetActive(false);

        yield return new WaitForSeconds(1f);
    }

    void OnDisable()
    {
        StopAllCoroutines();
    }

    public void Clear()
    {
        StopAllCoroutines();

        if (playerSkillIconList != null)
        {
            foreach (BattleSpecialSkillGroup skillgroup in playerSkillIconList)
                skillgroup.gameObject.SetActive(false);
        }

        if (enemySkillIconList != null)
        {
            foreach (BattleSpecialSkillGroup skillgroup in enemySkillIconList)
                skillgroup.gameObject.SetActive(false);
        }

        if (null != _owner)
            _owner = null;
    }

    /// <summary>
    /// Opening a chat window clears the banner.
    /// </summary>
    void OnActiveChatWindow()
    {
        Clear();
    }

    /// <summary>
    /// 특수 스킬 배너의 영웅 카드와 이름.
    /// </summary>
    void InitSpecialSkillImage()
    {
        if (null == _owner)
            return;

        // The hero card is built from the actor data looked up by the actor's server serial.
        if (null != _actorSlotUI)
            _actorSlotUI.Init(ActorDataMgr.Instance.GetActorData(_owner.actorServerSerial));

        if (null != _actorName)
            _actorName.SetLocaleKey(_owner.actorScript.InName);
    }
}
