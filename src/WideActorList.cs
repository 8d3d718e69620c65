/*
 * Wide card view of the hero list. The count comes from actorDataList, which must be set before
 * OpenWindow, while the order is read through heroActorList when present, so the sort directions
 * live there. OpenWindow activates the object, sizes the scroll, scrolls to the selected hero and
 * restores the sort arrows. Touching a card selects its hero, and a selection change redraws.
 * Enabling and disabling send WideActorList mode on and off.
 */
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
            // Assigned with =, replacing any earlier callback.
            scrollContent.eventItemUpdate = OnScrollUpdateActorListItem;
        }
    }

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
                // Pressing level while it is already the sort flips the stored direction; coming
                // from grade keeps it. The grade direction is reset to false.
                bool is_up = (actorDataList.curAlignType == ActorDataAlignType.Level) ? !heroActorList.GetLevelAlignUp() : heroActorList.GetLevelAlignUp();
                heroActorList.SetLevelAlignUp(is_up);
                heroActorList.SetGradeAlignUp(false);
            }

            // Set after is_up, since that test reads the old align type.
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
                // Same rule as level: a repeat press flips the direction, a switch keeps it, and
                // the level direction is reset.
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
                // Both directions are false, so both arrows point down.
                heroListAlign.ClearArrow();
            }
            // The highlight follows the current align type, with Normal showing on grade.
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

    /// <summary>
    /// Cards follow the hero list's order (its sort direction included).
    /// </summary>
    private void OnScrollUpdateActorListItem(int _item_index, ActorCardSlotUI _instance)
    {
        // Falls back to actorDataList's own order when there is no heroActorList.
        ActorData actor_data = (null != heroActorList) ? heroActorList.GetActorData(_item_index) : actorDataList.GetActorData(_item_index);
        if (actor_data == null)
        {
            _instance.Clear();
            return;
        }

        _instance.Init(actor_data, false, false, 0f);
        _instance.SetMark(actor_data);
        _instance.SetSelectImage(actor_data == ActorDataMgr.Instance.selectedActorData);
    }

    /// <summary>
    /// Scrolls to the selected hero's card.
    /// </summary>
    private void SelectScrollIndex()
    {
        ActorData selected = ActorDataMgr.Instance.selectedActorData;

        // Stops at the first match; if the selected hero is not in the list, the scroll stays
        // where it is.
        for (int i = 0, count = actorDataList.Count; i < count; i++)
        {
            ActorData actor_data = (null != heroActorList) ? heroActorList.GetActorData(i) : actorDataList.GetActorData(i);
            if (actor_data == selected)
            {
                scrollContent.SelectedItemIndex(i);
                return;
            }
        }
    }

    /// <summary>
    /// A touched card selects its hero.
    /// </summary>
    private void OnClickActorSlot(TouchSlotUI _slot_ui, UnityEngine.EventSystems.PointerEventData _event_data)
    {
        if (null == _slot_ui || null == scrollContent)
        {
            return;
        }

        int index = scrollContent.GetInstanceObjectIndex(_slot_ui.gameObject);
        // A negative index means the touched object is not one of this scroll's cards.
        ActorData actor_data = (0 > index) ? null : (null != heroActorList) ? heroActorList.GetActorData(index) : actorDataList.GetActorData(index);
        // Touching the hero already selected sends no selection again.
        if (actor_data != null && actor_data != ActorDataMgr.Instance.selectedActorData)
        {
            ActorDataMgr.Instance.SelectActorData(actor_data);
        }
    }

    private void OnEnable()
    {
        TouchSlotUI.eventClick += OnClickActorSlot;
        ActorDataMgr.eventSelectedActorData += OnSelectedActorData;
        // Opening through OpenWindow sends this during SetActive, before the list is sized.
        ActorDataMgr.SendEvent_ChangedHeroInfoMode(HeroInfoType.WideActorList, true);
    }

    private void OnDisable()
    {
        TouchSlotUI.eventClick -= OnClickActorSlot;
        ActorDataMgr.eventSelectedActorData -= OnSelectedActorData;
        ActorDataMgr.SendEvent_ChangedHeroInfoMode(HeroInfoType.WideActorList, false);
    }
}
