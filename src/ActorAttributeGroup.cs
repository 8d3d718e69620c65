/*
 * Shows an exploration's recommended classes and elements as three class and three element icons,
 * and ticks those the current exploration team meets. SetAttributeType fills the six icons from
 * the explore data, sizes PrepareRectTransform by how many took a value, then rechecks them
 * against the team. While enabled, the group also rechecks whenever ExploreTeamDataMgr reports a
 * change of team member. Both arrays need at least three entries for SetAttributeType, and the
 * check and clear loops expect no null entries.
 */
using UnityEngine;

public partial class ActorAttributeGroup : MonoBehaviour
{
    public RectTransform PrepareRectTransform;
    public LocalizeString TargetText;
    public AlignUI_IconText AlignUiIconText;
    public ActorAttributeUI[] ActorAttributeClass;
    public ActorAttributeUI[] ActorAttributeElement;

    /*-----------------------------------------------------------------------------------------------------------
	| Interface 
	-----------------------------------------------------------------------------------------------------------*/
    public void SetAttributeType(GDS_ClientDefine.GDS_Explore gdsExplore)
    {
        if (null != gdsExplore)
        {
            int checkAttributeCount = 0;

            // Each icon whose SetAttribute returns true counts toward the width below.
            if (null != ActorAttributeClass[0] &&
                ActorAttributeClass[0].SetAttribute(gdsExplore.RecClass1))
            {
                checkAttributeCount++;
            }

            if (null != ActorAttributeClass[1] &&
                ActorAttributeClass[1].SetAttribute(gdsExplore.RecClass2))
            {
                checkAttributeCount++;
            }

            if (null != ActorAttributeClass[2] &&
                ActorAttributeClass[2].SetAttribute(gdsExplore.RecClass3))
            {
                checkAttributeCount++;
            }

            if (null != ActorAttributeElement[0] &&
                ActorAttributeElement[0].SetAttribute(gdsExplore.RecElement1))
            {
                checkAttributeCount++;
            }

            if (null != ActorAttributeElement[1] &&
                ActorAttributeElement[1].SetAttribute(gdsExplore.RecElement2))
            {
                checkAttributeCount++;
            }

            if (null != ActorAttributeElement[2] &&
                ActorAttributeElement[2].SetAttribute(gdsExplore.RecElement3))
            {
                checkAttributeCount++;
            }

            if (null != PrepareRectTransform)
            {
                // 50 units per counted icon plus 10, e.g. four icons give 210; the height is taken
                // from this group's own RectTransform.
                var prepareSizeDeltaWidth = 50f * checkAttributeCount + 10f;
                var size = GetComponent<RectTransform>().sizeDelta;
                PrepareRectTransform.sizeDelta = new Vector2(prepareSizeDeltaWidth,size.y);
            }

            OnChangCombatValue();
        }
    }

    public void SetCheckAttribute(GDE_ActorClass classType)
    {
        for (int i = 0, imax = ActorAttributeClass.Length; i < imax; ++i)
        {
            // Only the first unchecked slot of that class is ticked, so two members of one class
            // tick two slots only when two slots recommend it.
            if (ActorAttributeClass[i].GetActorClass() == classType &&
                false == ActorAttributeClass[i].GetCheckStage())
            {
                ActorAttributeClass[i].SetAttributeCheck(true);
                break;
            }
        }
    }

    public void SetCheckAttribute(GDE_ActorElement elementType)
    {
        for (int i = 0, imax = ActorAttributeElement.Length; i < imax; ++i)
        {
            if (ActorAttributeElement[i].GetActorElement() == elementType &&
                false == ActorAttributeElement[i].GetCheckStage())
            {
                ActorAttributeElement[i].SetAttributeCheck(true);
                break;
            }
        }
    }

    /// <summary>
    /// Checks the recommended classes and elements the exploration team's members meet: each member
    /// checks one slot of its class and one of its element.
    /// </summary>
    private void OnChangCombatValue()
    {
        AllAttributeClear();

        // Only exploration team 0 is read; without it every tick stays cleared.
        BattleTeam team = BattleTeamMgr.Instance.GetBattleTeam(BattleTeamType.Exploration, 0);
        if (null == team)
        {
            return;
        }

        // Every slot up to GetSlotMaxCount is visited; empty slots return null and are skipped.
        for (int i = 0, imax = team.GetSlotMaxCount(); i < imax; ++i)
        {
            ActorData member = team.GetMember(i);
            if (null != member)
            {
                SetCheckAttribute(member.actorClass);
                SetCheckAttribute(member.actorElement);
            }
        }
    }

    private void AllAttributeClear()
    {
        // All ticks are cleared first so members who have left no longer count.
        for (int i = 0, iMax = ActorAttributeClass.Length; i < iMax; ++i)
        {
            ActorAttributeClass[i].AttrtibuteCheckClear();
        }
        for (int i = 0, iMax = ActorAttributeElement.Length; i < iMax; ++i)
        {
            ActorAttributeElement[i].AttrtibuteCheckClear();
        }
    }
    #region MonoBehaviourDelegate
    private void OnEnable()
    {
        // Paired with the removal in OnDisable, so a hidden group does not react and leaves no
        // handler on the static event.
        ExploreTeamDataMgr.eventChangedBattleTeamMember += OnChangCombatValue;
    }

    private void OnDisable()
    {
        ExploreTeamDataMgr.eventChangedBattleTeamMember -= OnChangCombatValue;
    }
    #endregion
}
