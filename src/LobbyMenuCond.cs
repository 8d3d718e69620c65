/*
 * Defines lobby menu conditions as components that sit beside a LobbyMenuObject. IsUsableMenu
 * answers silently. CheckCondition shows the subclass's message box when the answer is no. The
 * disable condition always refuses and shows a message that the content is scheduled for an
 * update. The unlock condition defers to Helper_Account's unlock level for its map type.
 */
using System;
using UnityEngine;

public abstract class LobbyMenuCond : MonoBehaviour
{
	//---------------------------
	// Property Field
	//---------------------------
	public LobbyMenuCondType condType { get; private set; }


	//---------------------------
	// Local Method
	//---------------------------
	protected LobbyMenuCond (LobbyMenuCondType _type)
	{
		// Unity creates components through the parameterless subclass constructors, which pass
		// their type here; LobbyMenuObject reads condType to choose which events to subscribe to.
		condType = _type;
	}

	public Boolean CheckCondition ()
	{
		// Used when the player acts on the menu; for drawing the lock state, callers use
		// IsUsableMenu alone so that no message appears.
		if(IsUsableMenu()) { return true; }
		else
		{
			PrintCondMsgBox();
			return false;
		}
	}

	public abstract Boolean IsUsableMenu ();
	protected abstract void PrintCondMsgBox ();
}


public partial class LobbyMenuCond_Disable : LobbyMenuCond
{
	//---------------------------
	// Local Method
	//---------------------------
	public LobbyMenuCond_Disable () : base(LobbyMenuCondType.Disable)
	{

	}

	public override Boolean IsUsableMenu ()
	{
		return false;
	}

	public void OnClickDisable ()
	{
		// Shows the message without checking, for a button wired straight to a disabled menu.
		PrintCondMsgBox();
	}

	/// <summary>
	/// A disabled menu tells that its content comes in a later update.
	/// </summary>
	protected override void PrintCondMsgBox ()
	{
		SystemMessageManager.Instance.ShowMessageBox(LocalizeMgr.GetLocalizeString("ui_update_schedule"));
	}
}


public class LobbyMenuCond_Unlock : LobbyMenuCond
{
	//---------------------------
	// Field
	//---------------------------
	public GDE_MapType mapType;

	
	//---------------------------
	// Local Method
	//---------------------------
	public LobbyMenuCond_Unlock () : base(LobbyMenuCondType.Unlock)
	{

	}

	public override Boolean IsUsableMenu ()
	{
		return Helper_Account.IsUnlockLevel(mapType);
	}

	protected override void PrintCondMsgBox ()
	{
		// The message comes from Helper_Account's unlock check for mapType rather than from a box
		// built here.
		Helper_Account.CheckUnlockLevel(mapType);
	}
}
