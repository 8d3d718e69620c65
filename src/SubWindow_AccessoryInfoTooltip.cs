/*
 * Tooltip sub window for one accessory. Callers fill the static data struct through a SetData
 * overload before opening; OnProcess_Open reads it and OnProcess_Close clears it. Because SetData
 * calls Clear, isFirstClear has to be set after SetData. Closing by touch goes through
 * OnCloseWindow, which a first-clear tooltip blocks until its delay coroutine ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SubWindow_AccessoryInfoTooltip : SubWindow
{
	/// <summary>
	/// data is a static struct field, so SetData and Clear must be called on that field itself;
	/// calling them on a copy leaves the field unchanged.
	/// </summary>
	public struct AccessoryInfoData
	{
		public AccessoryData accessoryData;
		public GDS_ClientDefine.GDS_Accessory accessoryScript;
		public AccessoryAbilityInfo accessoryAbilityInfo;
		
		public bool isFirstClear;
		public bool isFixedRuneInfo;
		public string inName;

		public void SetData(AccessoryData _accessory_data)
		{
			Clear();
			accessoryData = _accessory_data;
		}

		/// <summary>
		/// Calls Clear first, so accessoryData is null afterwards and OnProcess_Open takes the
		/// script and ability branch.
		/// </summary>
		public void SetData(GDS_ClientDefine.GDS_Accessory _accessory_script, AccessoryAbilityInfo _accessory_abilty_info = null, bool _is_fixed_accessory = false)
		{
			Clear();
			accessoryScript = _accessory_script;
			accessoryAbilityInfo = _accessory_abilty_info;
			isFixedRuneInfo = _is_fixed_accessory;
		}

		public void Clear()
		{
			accessoryData = null;
			accessoryScript = null;
			accessoryAbilityInfo = null;
			
			isFirstClear = false;
			isFixedRuneInfo = false;
			inName = string.Empty;
		}
	}

	public static AccessoryInfoData data;
	public AccessorySetUI accessorySetUI;
	public LocalizeString noticeText;
	public Vector2 firstClearUIPos = Vector2.zero;
	private RectTransform _tooltipTransform;

	private bool _isTouch = true;
	/// <summary>
	/// Seconds before a first-clear tooltip accepts OnCloseWindow; at 3.0, taps during the first
	/// three seconds are ignored.
	/// </summary>
	public float delayTime = 3.0f;

	protected override SubWindowType GetWindowType()
	{
		return SubWindowType.accessoryTooltip;
	}
	
	protected override void InitWindow()
	{
		//empty function
	}

	/// <summary>
	/// Shows the held accessory, or the script and ability info when no accessory is held. A
	/// first-clear tooltip moves to firstClearUIPos and can be closed only after delayTime.
	/// </summary>
	protected override IEnumerator OnProcess_Open()
	{
		if (null != accessorySetUI)
		{
			if (null != data.accessoryData)
			{
				accessorySetUI.Init(data.accessoryData);
			}
			else
			{
				accessorySetUI.Init(data.accessoryAbilityInfo, data.accessoryScript);
			}
		}

		if (null != noticeText)
		{
			UIMgr.SetActive(noticeText.gameObject, data.isFirstClear);
		}

		// Tooltips that are not first-clear can close at once.
		_isTouch = !data.isFirstClear;
		if (data.isFirstClear)
		{
			// Fetched once and cached for later openings.
			_tooltipTransform = null != _tooltipTransform ? _tooltipTransform : GetComponent<RectTransform>();
			_tooltipTransform.anchoredPosition = firstClearUIPos;

			StartCoroutine(OnProcess_Delay());
		}

		yield return null;
	}

	protected override IEnumerator OnProcess_Close()
	{
		data.Clear();
		yield return null;
	}

	public void OnCloseWindow()
	{
		if (_isTouch)
		{
			CloseWindow();
		}
	}

	private IEnumerator OnProcess_Delay()
	{
		yield return new WaitForSeconds(delayTime);
		_isTouch = true;
	}
}
