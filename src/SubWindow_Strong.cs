/*
 * Registers the battle-power popup under SubWindowType.strong with no content logic of its own.
 * InitWindow does nothing, and opening and closing each just wait one frame.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 전투력 표시 UI
/// </summary>
public class Subwindow_Strong : SubWindow
{
	//-------------------------------------------------------------------------------
	protected override SubWindowType GetWindowType()
	{
		return SubWindowType.strong;
	}
	//-------------------------------------------------------------------------------
	protected override void InitWindow()
	{

	}
	//-------------------------------------------------------------------------------
	protected override IEnumerator OnProcess_Open()
	{

		yield return null;
	}
	//-------------------------------------------------------------------------------
	protected override IEnumerator OnProcess_Close()
	{
		yield return null;
	}
}
