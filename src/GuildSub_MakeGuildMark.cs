/*
 * Lets the player build a guild mark from three parts: a symbol, its colour and a background. The
 * static makeMark holds the choice, and a toggle group picks which of three slot lists is visible.
 * Each list shows every option of its own part, combined with the other two parts chosen so far.
 * Touching a slot stores its three indexes, redraws the preview and raises the GuildMark update,
 * which this window also receives to redraw the visible list. Handlers subscribe on enable and
 * unsubscribe on disable, and Awake wires each list's item callback.
 */
using UnityEngine;

public partial class GuildSub_MakeGuildMark : GuildSubWindow {

	// ====================
	enum GuildMarkType {
		Mark,
		Color,
		MarkBG,
	}

	// ====================
	public GuildMark				guildMark;

	public ToggleGroupUI			toggleGroup;
	public SpriteList				markSpriteList;
	public ColorList				markColorList;
	public SpriteList				markBGSpriteList;

	public ScrollContent_GuildMarkSlot scrollContent_Mark;
	public ScrollContent_GuildMarkSlot scrollContent_Color;
	public ScrollContent_GuildMarkSlot scrollContent_MarkBG;

	/// <summary>
	/// Tab index matching GuildMarkType: 0 symbol, 1 colour, 2 background. Any other value shows no
	/// list.
	/// </summary>
	int								_curIndex;

	/// <summary>
	/// The mark being made; the create screen shows it when a GuildMark update is raised.
	/// </summary>
	public static MarkIndex			makeMark;

	// ====================
	// function
	void OnClickToggle(int _prev_index, int _cur_index, ToggleGroupUI _groupUI) {
		// The toggle event is static and shared by every toggle group, so clicks from other groups
		// are ignored.
		if(_groupUI == toggleGroup) {
			_curIndex = _cur_index;
			TryScrollContentUpdate();
		}
	}

	void TryScrollContentUpdate() {
		// All lists are hidden first, so only the chosen tab's list stays visible.
		CloseAllScrollContent();

		switch(_curIndex) {
		case (int)GuildMarkType.Mark:
			SetActiveScrollContent(scrollContent_Mark, true);
			if(null != markSpriteList) {
				// There is one row per option of that part, e.g. 8 mark sprites give 8 rows.
				TryScrolllContentUpdate(scrollContent_Mark, markSpriteList.count);
			}
			break;
		case (int)GuildMarkType.Color:
			SetActiveScrollContent(scrollContent_Color, true);
			if(null != markColorList) {
				TryScrolllContentUpdate(scrollContent_Color, markColorList.count);
			}
			break;
		case (int)GuildMarkType.MarkBG:
			SetActiveScrollContent(scrollContent_MarkBG, true);
			if(null != markBGSpriteList) {
				TryScrolllContentUpdate(scrollContent_MarkBG, markBGSpriteList.count);
			}
			break;
		}
	}

	void OnTouchSlot(TouchSlotUI _slot_ui, UnityEngine.EventSystems.PointerEventData eventData) {
		// The click event is static, so slots of other types are skipped by checking
		// touchSlotType.
		if(_slot_ui.touchSlotType == GameSlotType.GuildMarkSlot) {
			GuildMarkSlot	_mark_slot = _slot_ui.GetComponent<GuildMarkSlot>() as GuildMarkSlot;
			if(null != _mark_slot) {
				SetGuildMark(_mark_slot.markIndex, _mark_slot.markColorIndex, _mark_slot.markBGIndex);
			}
		}
	}

	/// <summary>
	/// Opens on the mark tab with the mark made so far.
	/// </summary>
	protected override void Init() {
		// Always starts on the symbol tab, whichever tab was open before.
		_curIndex = (int)GuildMarkType.Mark;
		if(null != toggleGroup) {
			toggleGroup.SetToggleOnIndex(_curIndex);
		}

		// makeMark is static and keeps its value between openings, so reopening shows the last
		// choice.
		InitGuildMark(makeMark.markIndex, makeMark.markColorIndex, makeMark.markBGIndex);
		TryScrollContentUpdate();
	}

	/// <summary>
	/// Keeps the picked mark and tells the guild screens the mark changed.
	/// </summary>
	void SetGuildMark(int _mark_index, int _mark_color_index, int _bg_index) {
		makeMark.SetData(_mark_index, _mark_color_index, _bg_index);
		InitGuildMark(_mark_index, _mark_color_index, _bg_index);

		// Raised only when there are subscribers. While enabled, this window is one of them, and
		// it redraws the visible list.
		if(null != GuildMgr.eventUpdatedMyGuildInfo) {
			GuildMgr.eventUpdatedMyGuildInfo(UpdateGuildInfoType.GuildMark);
		}
	}

	// Each list varies its own part of the mark and keeps the other two as made so far.
	void OnScrollUpdateMarkListItem(int _item_index, GuildMarkSlot _instance) {
		_instance.Init(_item_index, makeMark.markColorIndex, makeMark.markBGIndex);
		// Only the row matching the current symbol shows the check.
		_instance.SetActiveCheck(_item_index == makeMark.markIndex);
	}

	void OnScrollUpdateMarkColorListItem(int _item_index, GuildMarkSlot _instance) {
		_instance.Init(makeMark.markIndex, _item_index, makeMark.markBGIndex);
		_instance.SetActiveCheck(_item_index == makeMark.markColorIndex);
	}

	void OnScrollUpdateMarkBGListItem(int _item_index, GuildMarkSlot _instance) {
		_instance.Init(makeMark.markIndex, makeMark.markColorIndex, _item_index);
		_instance.SetActiveCheck(_item_index == makeMark.markBGIndex);
	}

	void InitGuildMark(int _mark_index, int _mark_color_index, int _bg_index) {
		if(null != guildMark) {
			guildMark.Init(_mark_index, _mark_color_index, _bg_index);
		}
	}

	void SetActiveScrollContent(ScrollContent_GuildMarkSlot _scroll_content, bool _active) {
		if(null != _scroll_content) {
			// Shows or hides the object two levels above the list, not the list itself, so this
			// hierarchy depth must be kept.
			UIMgr.SetActive(_scroll_content.transform.parent.parent.gameObject, _active);
		}
	}

	void TryScrolllContentUpdate(ScrollContent_GuildMarkSlot _scroll_content, int _count) {
		if(null != _scroll_content) {
			_scroll_content.TryListUpdate(_count);
		}
	}

	void CloseAllScrollContent() {
		SetActiveScrollContent(scrollContent_Mark, false);
		SetActiveScrollContent(scrollContent_Color, false);
		SetActiveScrollContent(scrollContent_MarkBG, false);
	}

	void OnUpdatedMyGuildInfo(UpdateGuildInfoType _info_type) {
		if(_info_type == UpdateGuildInfoType.GuildMark) {
			TryScrollContentUpdate();
		}
	}

	// ====================
	// Mono
	void OnEnable() {
		Init();
		ToggleGroupUI.eventClickToggle += OnClickToggle;
		TouchSlotUI.eventClick += OnTouchSlot;

		GuildMgr.eventUpdatedMyGuildInfo += OnUpdatedMyGuildInfo;
	}

	void OnDisable() {
		ToggleGroupUI.eventClickToggle -= OnClickToggle;
		TouchSlotUI.eventClick -= OnTouchSlot;

		GuildMgr.eventUpdatedMyGuildInfo -= OnUpdatedMyGuildInfo;
	}

	void Awake() {
		// Each list's callback differs only in which part of the mark takes the row index.
		if(null != scrollContent_Mark) {
			scrollContent_Mark.eventItemUpdate = OnScrollUpdateMarkListItem;
		}

		if(null != scrollContent_Color) {
			scrollContent_Color.eventItemUpdate = OnScrollUpdateMarkColorListItem;
		}

		if(null != scrollContent_MarkBG) {
			scrollContent_MarkBG.eventItemUpdate = OnScrollUpdateMarkBGListItem;
		}
	}
}
