/*
 * Shows one floor icon of the tower. Init loads the floor's tower data and sets the lock, open,
 * clear, effect and selection objects. It also picks the normal or boss artwork, the emphasis mark
 * and the first-clear reward from the manager's state for the current difficulty. A click runs the
 * OnClickIcon hook and then raises eventTouch, to which Init attaches OnTouchStage. That handler
 * selects the floor in the manager and opens the stage info sub-window when the selection
 * succeeds.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public partial class EndlessTowerStageIconUI : MonoBehaviour, IPointerClickHandler {
	[SerializeField]
	private Text StageText;
    [SerializeField]
	private GameObject[] StageLock;
	[SerializeField]
	private GameObject[] StageOpen;
	[SerializeField]
	private GameObject[] StageClear;
	[SerializeField]
	private GameObject[] StageEffect;
	[SerializeField]
	private GameObject[] StageSelect;


	[SerializeField]
	private GameObject NormalStage;
	[SerializeField]
	private GameObject BossStage5;
	[SerializeField]
	private GameObject BossStage10;

	[SerializeField]
	private GameObject StressMark;

	[SerializeField]
	private RewardItem FirstReward;

    private int StageFloor;
	/// <summary>
	/// False when the floor has no tower data row; such a floor shows as locked and ignores
	/// touches.
	/// </summary>
	private bool IsValid;
	private GDS_ClientDefine.GDS_EndlessTower tower;

    public event System.Action eventTouch = null;
	private void GameObjectActive(GameObject[] _obj, bool _bActive) {
		for(int i = 0; i < _obj.Length; ++i) {
			_obj[i].SetActive(_bActive);
		}
	}

	public void Select(bool bSelected) {
		GameObjectActive(StageSelect, bSelected);
	}

    public int                  GetStageFloor() { return StageFloor; }
    protected virtual void OnClickIcon() { }

    public void OnPointerClick(PointerEventData eventData) {
        OnClickIcon();

        if(null != eventTouch) {
            eventTouch();
        }
    }

	/// <summary>
	/// 층 하나: 잠김/열림/깸, 보스 층(5층, 10층) 그림, 첫 클리어 보상.
	/// </summary>
	public void Init(int _floor) {
		StageFloor = _floor;
		EndlessTowerDataMgr mgr = EndlessTowerDataMgr.Instance;
		tower = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_EndlessTower>(_floor);
		IsValid = null != tower;

		if(null != StageText) { StageText.text = _floor.ToString(); }

		// An open, uncleared floor gets the open objects, effect and emphasis mark, while a
		// cleared floor gets the clear objects. The lock shows whenever the floor is not open.
		bool isClear = _floor <= mgr.GetClearFloor(mgr.curDiffType);
		bool isOpen = IsValid && mgr.IsOpenFloor(_floor);
		GameObjectActive(StageLock, !isOpen);
		GameObjectActive(StageOpen, isOpen && !isClear);
		GameObjectActive(StageClear, isClear);
		GameObjectActive(StageEffect, isOpen && !isClear);
		Select(_floor == mgr.selectedFloor);

		bool isBoss = IsValid && tower.IsBoss;
		UIMgr.SetActive(NormalStage, !isBoss);
		// Boss floors split by floor % 10, e.g. 5 or 15 use BossStage5 and 10 or 20 use
		// BossStage10.
		UIMgr.SetActive(BossStage5, isBoss && 0 != _floor % 10);
		UIMgr.SetActive(BossStage10, isBoss && 0 == _floor % 10);
		UIMgr.SetActive(StressMark, isOpen && !isClear);

		GDS_ClientDefine.GDS_Map map = IsValid ? GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Map>(EndlessTowerDataMgr.GetMapID(tower, mgr.curDiffType)) : null;
		if(null != FirstReward) {
			FirstReward.Clear();
			// The first-clear reward shows only until the floor is cleared.
			if(null != map && !isClear && 0 < map.FirstClearRewardID) {
				Helper_Item.SetReward(FirstReward, map.FirstClearRewardType, map.FirstClearRewardID, map.FirstClearRewardCount);
			}
		}

		// Removing before adding keeps a single OnTouchStage subscription when Init runs again
		// after a reset or difficulty change.
		eventTouch -= OnTouchStage;
		eventTouch += OnTouchStage;
	}

	/// <summary>
	/// 열린 층을 누르면 그 층을 고르고 층 정보 창을 연다.
	/// </summary>
	void OnTouchStage() {
		if(IsValid && EndlessTowerDataMgr.Instance.SelectFloor(StageFloor)) {
			UIMgr.OpenSubWindow(SubWindowType.endlessTowerStageInfo);
		}
	}
}
