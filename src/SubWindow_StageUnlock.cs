using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public partial class SubWindow_StageUnlock : SubWindow
{
	public	LocalizeString stageNameText;
	public	Image stageImage;
	public Sprite[] stageSpriteArray;

	bool _isTouch = false;

	/// <summary>
	/// Static so the caller can set it before opening; reset to 0 on close.
	/// </summary>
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

		// Touches are ignored for the first 3 seconds so the unlock is not dismissed by accident.
		StartCoroutine(OnProcess_Delay());

		TouchEvent.eventClick += OnClickEvent;
		yield return null;
	}
	//-------------------------------------------------------------------------------
	protected override IEnumerator OnProcess_Close()
	{
		// Reset so the next opening again waits for the delay.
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

    IEnumerator OnProcess_Delay()
	{
		yield return new WaitForSeconds(3f);
		_isTouch = true;
	}
}
