/*
 * Shows one scenario button on the adventure map and keeps a small struct holding its id and its
 * unlock, selected and hell-clear flags. Init stores the data, fills the name area with a clear
 * mark or a first-clear reward, and sets the lock and selected looks; each SetSelectIcon_ method
 * changes one flag and refreshes its look. Selecting an unlocked icon also reports it to
 * AdventureDataMgr and opens the adventure map sub-window. The icon image eases to selectIconScale
 * when selected and back to 1 when not.
 */
using UnityEngine;
using System.Collections;
using DefineSound.UI;

public partial class ScenarioIcon : MonoBehaviour
{
	public UnityEngine.UI.Image iconImage;
	public GameObject arrowImage;
	public GameObject ableIconImage;
	public ScenarioIconNameUI iconNameUI;
	public float selectIconScale = 1.1f;

	public UISoundType soundType;

	public RectTransform rectTransform				{ get; private set; }
	public ScenarioIconData iconData				{ get; private set; }
	private int _oldLastHellID = -1;

	void Awake()
	{
		rectTransform = GetComponent<RectTransform>();
	}

	// Public
	public void Init(int _scenario_id, bool _is_unlock, bool _is_on, bool _is_clear_hell, int _old_last_hell_id)
	{
		_oldLastHellID = _old_last_hell_id;
		SetIconData(_scenario_id, _is_unlock, _is_on, _is_clear_hell);
		SetIconName(_scenario_id);
		SetIconImageLock(_is_unlock);
		SetIconImageSelect(_is_on);
	}

	public void SetSelectIcon_Lock(bool _is_unlock)
	{
		// The other flags are copied from iconData, so only the unlock flag changes.
		SetIconData(iconData.scenarioID, _is_unlock, iconData.isOn, iconData.isClearHell);
		SetIconImageLock(_is_unlock);
	}

	public void SetSelectIcon_OnOff(bool _is_on)
	{
		SetIconData(iconData.scenarioID, iconData.isUnLock, _is_on, iconData.isClearHell);
		SetIconImageSelect(_is_on);
	}

	public void SetSelectIcon_Off()
	{
		SetIconData(iconData.scenarioID, iconData.isUnLock, false, iconData.isClearHell);
		SetIconImageSelect(false);
	}
	// ------------------------------------------------------------------------------------
	private void SetIconData(int _scenario_id, bool _is_unlock, bool _is_on, bool _is_clear_hell)
	{
		ScenarioIconData tem_value;
		
		tem_value.scenarioID = _scenario_id;
		tem_value.isUnLock = _is_unlock;
		tem_value.isOn = _is_on;
		tem_value.isClearHell = _is_clear_hell;

		// The struct is built in a local and assigned whole, because the fields of a struct
		// returned by a property cannot be set in place.
		iconData = tem_value;
	}
	
	/// <summary>
	/// 시나리오 이름 아래: 다 깬 시나리오는 클리어 표시, 아니면 완료 보상을 보여준다.
	/// </summary>
	private void SetIconName(int _scenario_id)
	{
		if(null == iconNameUI)
			return;

		GDS_ClientDefine.GDS_Scenario scenario = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Scenario>(_scenario_id);
		bool isClear = AdventureDataMgr.Instance.IsClearScenario(scenario);

		iconNameUI.ClearFirstReward();
		UIMgr.SetActive(iconNameUI.clearImg, isClear);
		// The reward is shown only for an uncleared scenario with a positive CompleteClearReward;
		// ClearFirstReward has already hidden the reward and clear mark, so each call starts from
		// a blank state.
		if(null != scenario && false == isClear && 0 < scenario.CompleteClearReward)
			iconNameUI.SetFirstClearReward(scenario.CompleteClearRewardType, scenario.CompleteClearReward);
	}

	/// <summary>
	/// 열린 시나리오만 맵 목록(adventureMap)을 연다.
	/// </summary>
	private void OpenMapList()
	{
		// A locked icon can look selected but opens nothing.
		if(false == iconData.isUnLock)
			return;

		AdventureDataMgr.Instance.SelectScenario(this);
		UIMgr.OpenSubWindow(SubWindowType.adventureMap);
	}

	private void SetIconImageLock(bool _is_unlock)
	{
		UIMgr.SetActive(ableIconImage, _is_unlock);
		if(null != iconNameUI)
			iconNameUI.SetActiveNameTextObj(!_is_unlock);
	}

	private void SetIconImageSelect(bool _isOn)
	{
		if(null != iconImage)
		{
			float tem_scale = _isOn ? selectIconScale : 1f;
			StartCoroutine(OnProcess_Scale(tem_scale));
		}
		UIMgr.SetActive(arrowImage, _isOn);
		
		// Init with _is_on true or SetSelectIcon_OnOff(true) therefore also opens the map list.
		if(_isOn)
			OpenMapList();
	}
	
	private IEnumerator OnProcess_Scale(float _goal_scale)
	{
		float factor = 0f;
		float scale = 0f;

		while(factor < 1f)
		{
			factor += Time.deltaTime / 0.2f;
			factor = factor.Clamp01();
			if(null != iconImage)
			{
				// Lerps from the current scale each frame rather than from a fixed start, and
				// factor reaches 1 after about 0.2 s of frame time.
				scale = ExtendMath.Lerp(iconImage.transform.localScale.x, _goal_scale, factor);
				iconImage.transform.localScale = new Vector3(scale, scale, scale);
			}
			yield return null;
		}
	}
}
