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
	private bool IsValid;
	private GDS_ClientDefine.GDS_EndlessTower tower;

    public event System.Action eventTouch = null;
	/// <summary>
	/// Sets every object in the group. A null entry would throw.
	/// </summary>
	private void GameObjectActive(GameObject[] _obj, bool _bActive) {
		for(int i = 0; i < _obj.Length; ++i) {
			_obj[i].SetActive(_bActive);
		}
	}

	/// <summary>
	/// Shows or hides the whole selection group for this icon.
	/// </summary>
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
}
