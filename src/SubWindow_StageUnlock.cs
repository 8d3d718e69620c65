/*
 * Popup announcing a newly opened scenario. The opener sets the static nextScenarioID. Opening
 * looks up that scenario, shows its localized name and the sprite at the scenario's position in
 * its difficulty's list, and starts a three-second timer. Touches during that time are ignored;
 * after it, any touch closes the window. Closing clears the touch flag and resets nextScenarioID
 * to 0.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public partial class SubWindow_StageUnlock : SubWindow
{
	public	LocalizeString stageNameText;
	public	Image stageImage;
	public Sprite[] stageSpriteArray;

	/// <summary>
	/// Becomes true three seconds after opening, so an early touch cannot close the window.
	/// </summary>
	bool _isTouch = false;

	static public int nextScenarioID
	{
		get; set;
	}

	//-------------------------------------------------------------------------------
	protected override SubWindowType GetWindowType()
	{
		return SubWindowType.stageUnlock;
	}
	//-------------------------------------------------------------------------------
	protected override void InitWindow()
	{
	}
	//-------------------------------------------------------------------------------
	protected override IEnumerator OnProcess_Open()
	{
		Init();

		StartCoroutine(OnProcess_Delay());

		// TouchEvent.eventClick reports touches anywhere on screen. The handler is removed again
		// on close.
		TouchEvent.eventClick += OnClickEvent;
		yield return null;
	}
	//-------------------------------------------------------------------------------
	protected override IEnumerator OnProcess_Close()
	{
		_isTouch = false;
		nextScenarioID = 0;
		TouchEvent.eventClick -= OnClickEvent;
		yield return null;
	}
	//-------------------------------------------------------------------------------
	void OnClickEvent(int _id, float _curX, float _curY)
	{
		if (_isTouch)
		{
			CloseWindow();
		}
	}

	/// <summary>
	/// 새로 열린 시나리오의 이름과 그림 (그림은 시나리오 순서대로).
	/// </summary>
	void Init()
	{
		GDS_ClientDefine.GDS_Scenario scenario = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Scenario>(nextScenarioID);
		// An unknown ID leaves the name and image as they were.
		if (null == scenario)
			return;

		if (null != stageNameText)
			stageNameText.SetLocaleKey(scenario.InName);

		// The sprite follows list position: the third scenario of its difficulty takes
		// stageSpriteArray[2]. No match (-1) or an array that is too short keeps the current
		// sprite.
		int index = AdventureDataMgr.Instance.GetScenarioList(scenario.DifficultyType).IndexOf(scenario);
		if (null != stageImage && null != stageSpriteArray && 0 <= index && index < stageSpriteArray.Length)
			stageImage.sprite = stageSpriteArray[index];
	}

    IEnumerator OnProcess_Delay()
	{
		yield return new WaitForSeconds(3f);
		_isTouch = true;
	}
}
