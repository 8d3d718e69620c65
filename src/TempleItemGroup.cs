/*
 * Binds a scroll content to this group according to _curCategoryType and listens for slot clicks
 * while enabled. The hero summon and fragment summon categories look for a TempleItem scroll
 * content, and the combine category for a hero card content. Any other category binds neither.
 * Clicks are routed by the same category to the row component that category uses.
 */
using UnityEngine;
using UnityEngine.UI;

public class TempleItemGroup : MonoBehaviour {

	public TempleCategoryType _curCategoryType;

	public ScrollRect TempleScrollRect;

	private ScrollContent_TempleItem _templeScrollContent;

	private ScrollContent_ActorCardSlotUI _templeActorCardSlotContent;
	void Awake()
	{
		if (null != TempleScrollRect)
        {
			// The category is read in Awake, so it must be set on the object before it wakes;
			// changing it later does not rebind the scroll.
			if(_curCategoryType == TempleCategoryType.ActorSummon || _curCategoryType == TempleCategoryType.ActorFragmentSummon)
			{
				_templeScrollContent = TempleScrollRect.content.GetComponent<ScrollContent_TempleItem>();
				if (null != _templeScrollContent)
				{
					_templeScrollContent.eventItemUpdate = OnScrollUpdateTempleListItem;
				}
			}
            else if(_curCategoryType == TempleCategoryType.ActorCombine)
            {
                _templeActorCardSlotContent = TempleScrollRect.content.GetComponent<ScrollContent_ActorCardSlotUI>();
                if (null != _templeActorCardSlotContent)
                {
                    _templeActorCardSlotContent.eventItemUpdate = OnScrollUpdateActorCardListItem;
                }
            }
		}
	}

	public void Init()
    {

    }

    private void OnScrollUpdateTempleListItem(int _item_index, TempleItem _instance)
    {

    }

	private void OnScrollUpdateActorCardListItem(int _index, ActorCardSlotUI _instance)
	{

	}

	public void UpdateTempleItmeList() {
		switch(_curCategoryType)
		{
			case TempleCategoryType.ActorSummon:
				break;
			case TempleCategoryType.ActorFragmentSummon:
				break;
			case TempleCategoryType.ActorCombine:
				break;
		}
	}

    private void OnEnable()
    {
        // TouchSlotUI.eventClick is static, so the handler is removed in OnDisable to stop a
        // hidden group from receiving clicks.
        TouchSlotUI.eventClick += OnSlotClick;
    }

    private void OnDisable()
    {
        TouchSlotUI.eventClick -= OnSlotClick;
    }

    private void OnSlotClick(TouchSlotUI _slotUi, UnityEngine.EventSystems.PointerEventData _eventData)
    {
        switch(_curCategoryType)
        {
            case TempleCategoryType.ActorSummon:
                // The click event reports every touched slot; the component lookup returns null
                // for slots that are not rows of the expected kind.
                TempleItem item = _slotUi.GetComponent<TempleItem>();
                if(null != item)
                {
                }
                break;
            case TempleCategoryType.ActorFragmentSummon:
                TempleItem fragmentItem = _slotUi.GetComponent<TempleItem>();
                if (null != fragmentItem)
                {
                }
                break;
            case TempleCategoryType.ActorCombine:
                ActorCardSlotUI combineItem = _slotUi.GetComponent<ActorCardSlotUI>();
                if (null != combineItem)
                {
                }
                break;
        }

    }
}
