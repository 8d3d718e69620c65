/*
 * Main dictionary window with three tabs (heroes, rune sets and accessories), each a card list
 * paired with an info panel. Opening selects the hero tab and subscribes to the static toggle and
 * card-touch events, and closing unsubscribes them. A tab click shows that tab's list under the
 * shared list parent and hides every info panel. A card touch is routed by slot type to the
 * matching info panel.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;
using GDS_ClientDefine;

public class DictionaryWindow : MainWindow
{
    public DictionaryActorList actorListUI;
    public DictionaryActorInfo actorInfoUI;

    public DictionaryRuneList  runeListUI;
    public DictionaryRuneInfo runeInfoUI;

    public DictionaryAccessoryList accListUI;
    public DictionaryAccessoryInfo accinfoUI;

    public ToggleGroupUI toggleGroup;
    // [ 도감 ] 리스트 사용중인 상위 오브젝트.
    private GameObject _listGroupParent = null;

    protected override WindowType GetWindowType()
    {
        return WindowType.dictionary;
    }

    /// <summary>
    /// The lists share one parent object, which is shown and hidden as a whole.
    /// </summary>
    protected override void InitWindow()
    {
        if (null == _listGroupParent && null != actorListUI)
        {
            // Cached once. It stays null if actorListUI is unassigned.
            _listGroupParent = actorListUI.transform.parent.gameObject;
        }
    }

    protected override IEnumerator OnProcess_Open()
    {
        // SetToggle calls OnClickToggle directly, before the handler is subscribed below, so the
        // hero tab is laid out on every open.
        SetToggle();

        if (null != actorListUI)
        {
            actorListUI.Init();
        }

        // Events are added on every open and removed in OnProcess_Close.
        ToggleGroupUI.eventClickToggle += OnClickToggle;
        TouchSlotUI.eventClick += OnSelectCardSlot;

        yield return null;
    }

    protected override IEnumerator OnProcess_Close()
    {
        ToggleGroupUI.eventClickToggle -= OnClickToggle;
        TouchSlotUI.eventClick -= OnSelectCardSlot;
        yield break;
    }

    public override LobbyViewType GetLobbyViewType()
    {
        return LobbyViewType.Dictionary;
    }

    void SetToggle()
    {
        var default_index = (int)DictionaryType.actor;
        toggleGroup.SetToggleOnIndex(default_index);
        OnClickToggle(0, default_index, toggleGroup);
    }

    void OnSelectCardSlot(TouchSlotUI _target, PointerEventData eventData)
    {
        if(_target.touchSlotType == GameSlotType.ActorCardSlot)
        {
            var card_slot = _target.GetComponent<ActorCardSlotUI>();
            if (null != card_slot && card_slot.slotData.actorScript != null)
            {
                // The hero view replaces the whole list area. The card's grade is handed on, and
                // the hero detail sub-window gets the same script.
                actorInfoUI.Init(card_slot.slotData.actorScript, card_slot.slotData.actorScript.Grade);
                SubWindow_HeroDetailInfo.info.SetData(WindowType.dictionary, card_slot.slotData.actorScript);

                SetActiveActorUI(false);
            }
        }
        else if(_target.touchSlotType == GameSlotType.RuneCardSlot)
        {
            var card_slot = _target.GetComponent<RuneCardSlotUI>(); 
            if (null != card_slot && card_slot.runeSetScript != null)
            {
                // Rune info, like accessory info, opens on top of the lists, which stay visible.
                runeInfoUI.runeSetInfo.RuneSetInit(card_slot.runeSetScript.ID);
                SetActiveRuneInfo(true);
            }
        }
        else if (_target.touchSlotType == GameSlotType.AccessoryCardSlot)
        {
            var card_slot = _target.GetComponent<AccessoryCardSlotUI>();
            if (null != card_slot && card_slot.accessorySetScript != null)
            {
                accinfoUI.accessorySetInfo.AccessorySetInit(card_slot.accessorySetScript.ID);

                // 장신구 탭에 맞는 인포윈도우 키기
                SetActiveAccInfo(true);
            }
        }
    }

    public void OnClickToggle(int _prev_index, int _cur_index, ToggleGroupUI _groupUI)
    {
        if (_groupUI != toggleGroup)
            return;

        // An index outside the three types leaves list visibility unchanged, but the parent is
        // still shown and every info panel hidden.
        switch ((DictionaryType)_cur_index)
        {
            case DictionaryType.actor:
                {
                    UIMgr.SetActive(actorListUI.gameObject, true);
                    UIMgr.SetActive(runeListUI.gameObject, false);
                    UIMgr.SetActive(accListUI.gameObject, false);
                }
                break;
            case DictionaryType.rune:
                {
                    UIMgr.SetActive(actorListUI.gameObject, false);
                    UIMgr.SetActive(runeListUI.gameObject, true);
                    UIMgr.SetActive(accListUI.gameObject, false);
                }
                break;
            case DictionaryType.acc:
                {
                    UIMgr.SetActive(actorListUI.gameObject, false);
                    UIMgr.SetActive(runeListUI.gameObject, false);
                    UIMgr.SetActive(accListUI.gameObject, true);
                }
                break;
        }
        // Every tab change closes any open info panel and brings the list area back, including
        // after the hero view hid it.
        UIMgr.SetActive(_listGroupParent, true);
        UIMgr.SetActive(actorInfoUI.gameObject, false);
        UIMgr.SetActive(runeInfoUI.gameObject, false);
        UIMgr.SetActive(accinfoUI.gameObject, false);

    }

    void SetActiveActorUI(bool _open_List_ui)
    {
        // Passing true shows the lists and hides the hero info; passing false does the reverse.
        UIMgr.SetActive(_listGroupParent, _open_List_ui);

        if (null != actorInfoUI)
            UIMgr.SetActive(actorInfoUI.gameObject, !_open_List_ui);
    }

    public void SetActiveRuneUI(bool _open_List_ui)
    {
        // Only the shared list parent is toggled; the rune info panel is left to
        // SetActiveRuneInfo.
        UIMgr.SetActive(_listGroupParent, _open_List_ui);
    }

    public void SetActiveAccInfo(bool IsOK)
    {
        if (null != accinfoUI)
            UIMgr.SetActive(accinfoUI.gameObject, IsOK);
    }
    public void SetActiveRuneInfo(bool IsOK)
    {
        if (null != runeInfoUI)
            UIMgr.SetActive(runeInfoUI.gameObject, IsOK);
    }
}
