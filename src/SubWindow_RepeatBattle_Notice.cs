/*
 * A sub window for the repeat battle notice, with a text field. Its open and close steps add
 * nothing of their own, and escape is overridden to do nothing.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class SubWindow_RepeatBattle_Notice : SubWindow
{
	public Text text_repeatBattle;

	protected override SubWindowType GetWindowType()
	{
		return SubWindowType.repeatBattleNotice;
	}

	protected override void InitWindow()
	{
	}

	protected override IEnumerator OnProcess_Open()
	{
        yield break;
	}

	protected override IEnumerator OnProcess_Close()
	{
        yield return null;
	}

	protected override void OnEscapeProcess()
	{
	}
}
