using UnityEngine;
using UnityEngine.UI;

public partial class WideActorList : MonoBehaviour, IActorDataHandler
{
    public HeroListAlign heroListAlign;
    public ScrollContent_ActorCardSlotUI scrollContent;
    public HeroInfoWindow_ActorList heroActorList;
    [HideInInspector]
    public ActorDataList actorDataList;

    private Button _levelBtn;
    private Button _gradeBtn;

    private void Awake()
    {
        if (null != scrollContent)
        {
            scrollContent.eventItemUpdate = OnScrollUpdateActorListItem;
        }
    }

    /// <summary>
    /// Activated first so the scroll content is live when it is refreshed. The arrows are restored
    /// last, from the saved direction.
    /// </summary>
    public void OpenWindow()
    {
        gameObject.SetActive(true);

        TryListUpdate();
        SelectScrollIndex();
        SetAlign();
    }

    public void CloseWindow()
    {
        gameObject.SetActive(false);
    }

    public void OnClickLevelSort()
    {
        if (null != heroListAlign)
        {
            heroListAlign.SetRotationLevelArrow();
        }

        if (null != actorDataList)
        {
            if (null != heroActorList)
            {
                // A second click on the active level sort flips its direction. Switching from
                // another sort keeps the last level direction. The grade direction is then reset.
                bool is_up = (actorDataList.curAlignType == ActorDataAlignType.Level) ? !heroActorList.GetLevelAlignUp() : heroActorList.GetLevelAlignUp();
                heroActorList.SetLevelAlignUp(is_up);
                heroActorList.SetGradeAlignUp(false);
            }

            actorDataList.curAlignType = ActorDataAlignType.Level;
            scrollContent.TryListUpdate(actorDataList.Count);
        }
    }

    public void OnClickBasicSort()
    {
        if (null != heroListAlign)
        {
            heroListAlign.SetRotationGradeArrow();
        }

        if (null != actorDataList)
        {
            if (null != heroActorList)
            {
                // Same toggle rule as level sort, applied to grade, with the level direction
                // reset.
                bool is_up = (actorDataList.curAlignType == ActorDataAlignType.Grade) ? !heroActorList.GetGradeAlignUp() : heroActorList.GetGradeAlignUp();
                heroActorList.SetGradeAlignUp(is_up);
                heroActorList.SetLevelAlignUp(false);
            }
            
            actorDataList.curAlignType = ActorDataAlignType.Grade;
            scrollContent.TryListUpdate(actorDataList.Count);
        }
    }

    private void SetAlign()
    {
        if (null != heroListAlign)
        {
            // 다시 열었을때 정렬UI 판단
            if (heroActorList.GetLevelAlignUp() || heroActorList.GetGradeAlignUp())
            {
                heroListAlign.SetRotationLevelArrow(heroActorList.GetLevelAlignUp());
                heroListAlign.SetRotationGradeArrow(heroActorList.GetGradeAlignUp());
            }
            else
            {
                heroListAlign.ClearArrow();
            }
            heroListAlign.SetActiveEffect(actorDataList.curAlignType);
        }
    }

    private void TryListUpdate()
    {
        if (null != scrollContent)
        {
            scrollContent.TryListUpdate(actorDataList.Count);
        }
    }

    private void OnSelectedActorData(ActorData _actor_data)
    {
        TryListUpdate();
    }

    public ActorDataList GetActorDataList()
    {
        return actorDataList;
    }

    public void NotifyChangedActorDataList()
    {
        if (null != scrollContent)
        {
            TryListUpdate();
        }
    }
}
