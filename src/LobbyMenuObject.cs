/*
 * A lobby menu button that opens a window and/or sub window when clicked. It gates the opening on
 * every LobbyMenuCond component on the same object, collected once in Awake. OnEnable resets the
 * effects, subscribes to level and unlock-content events for Unlock conditions, and refreshes the
 * lock image; OnDisable unsubscribes. A positive openDelay plays the click effect and opens the UI
 * after that many seconds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class LobbyMenuObject : MonoBehaviour
{
	public const string TAG_LOBBY_MENU		= "LobbyMenu";

	//---------------------------
	// Field
	//---------------------------
	public WindowType openWindowType		= WindowType.none;
	public SubWindowType openSubWindowType	= SubWindowType.none;
	
	public GameObject lockImageObj;

	public GameObject pushEffectObject;
	public GameObject clickEffectObject;

	/// <summary>
	/// The inspector limits the delay to 0–3 seconds; 0 opens at once.
	/// </summary>
	[Range(0f, 3f)]
	public float	openDelay;

	/// <summary>
	/// Non-null while a delayed open is pending; it guards against starting a second delay.
	/// </summary>
	private IEnumerator _processClick;
	private List<LobbyMenuCond> _condList;


	//---------------------------
	// Method
	//---------------------------
	public void OnPushMenu ()
	{
		if(null != pushEffectObject)
		{
			pushEffectObject.SetActive(true);
		}
	}
	
	public void OnClickMenu ()
	{
		if(openDelay <= 0f)
		{
			OpenUI();
		}
		else
		{
			if(null != clickEffectObject)
			{
				clickEffectObject.SetActive(true);
			}
			
			// Repeated clicks during the delay re-show the effect but start no second coroutine.
			if(_processClick == null)
			{
				_processClick = OnProcess_Click(openDelay);
				StartCoroutine(_processClick);
			}
		}
	}
	
	public void Clear ()
	{
		if(null != pushEffectObject)
		{
			pushEffectObject.SetActive(false);
		}
		if(null != clickEffectObject)
		{
			clickEffectObject.SetActive(false);
		}
	}

	private void Awake ()
	{
		InitCondition();
	}

	private void OnEnable ()
	{
		Clear();
		
		SetCondEvent(true);
		UpdateMenuState();
	}

	private void OnDisable ()
	{
		SetCondEvent(false);
		// Reset so that after the object is re-enabled, a click can start a fresh delay.
		_processClick = null;
	}

	private void InitCondition ()
	{
		// Only conditions on this same GameObject are collected. With none, _condList stays null
		// and the menu counts as always usable.
		LobbyMenuCond[]		cond_list	= GetComponents<LobbyMenuCond>();
		if(cond_list != null && 0 < cond_list.Length)
		{
			_condList = new List<LobbyMenuCond>();

			for(int idx = 0, cnt = cond_list.Length; idx<cnt; ++idx)
			{
				LobbyMenuCond		cond	= cond_list[idx];
				if(null != cond)
				{
					_condList.Add(cond);
				}
			}
		}
	}

	private void SetCondEvent (Boolean _is_reg)
	{
		if(_condList != null)
		{
			for(int idx = 0, cnt = _condList.Count; idx<cnt; ++idx)
			{
				LobbyMenuCond		cond	= _condList[idx];
				if(null != cond)
				{
					SetCondEvent(cond.condType, _is_reg);
				}
			}
		}
	}

	private void SetCondEvent (LobbyMenuCondType _cond_type, Boolean _is_reg)
	{
		// Only Unlock conditions subscribe. Two Unlock components subscribe the handlers twice and
		// OnDisable removes them twice, so each event refreshes the lock state once per such
		// component.
		switch(_cond_type)
		{
		case LobbyMenuCondType.Unlock:
			if(_is_reg)
			{
				AccountMgr.eventChangedAccountLevel += OnChangedAccountLevel;
				ContentsUnlockChecker.eventChangedUnlockContent += OnChangedUnlockContent;
			}
			else
			{
				AccountMgr.eventChangedAccountLevel -= OnChangedAccountLevel;
				ContentsUnlockChecker.eventChangedUnlockContent -= OnChangedUnlockContent;
			}
			break;
		}
	}

	private void OnChangedAccountLevel (int _before_level, int _cur_level)
	{
		UpdateMenuState();
	}

	private void OnChangedUnlockContent (Boolean _is_all_unlock)
	{
		UpdateMenuState();
	}

	private IEnumerator OnProcess_Click (float _delay_time)
	{
		yield return new WaitForSeconds(_delay_time);
		
		// Cleared before opening so that the next click can schedule again.
		_processClick = null;
		OpenUI();
	}

	/// <summary>
	/// Opens the menu's window and sub window only when every condition passes; a failing
	/// condition shows its own message.
	/// </summary>
	private void OpenUI ()
	{
		if(false == CheckUsableMenu())
		{
			return;
		}

		if(WindowType.none != openWindowType)
		{
			UIMgr.OpenWindow(openWindowType);
		}
		if(SubWindowType.none != openSubWindowType)
		{
			UIMgr.OpenSubWindow(openSubWindowType);
		}
	}

	private void UpdateMenuState ()
	{
		if(null != lockImageObj)
		{
			lockImageObj.SetActive( !IsUsableMenu() );
		}
	}

	private Boolean CheckUsableMenu ()
	{
		// Stops at the first failing condition, so only that condition's message is shown.
		if(_condList != null)
		{
			for(int idx = 0, cnt = _condList.Count; idx<cnt; ++idx)
			{
				if(false == _condList[idx].CheckCondition())
				{
					return false;
				}
			}
		}
		return true;
	}

	private Boolean IsUsableMenu ()
	{
		// Checks every condition without showing messages; the lock image is shown while any
		// condition fails.
		if(_condList != null)
		{
			for(int idx = 0, cnt = _condList.Count; idx<cnt; ++idx)
			{
				if(false == _condList[idx].IsUsableMenu())
				{
					return false;
				}
			}
		}
		return true;
	}
}
