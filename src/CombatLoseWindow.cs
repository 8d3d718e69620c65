using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using PolProtocol;

public partial class CombatLoseWindow : MainWindow
{
    public LocalizeString AccountGem;
    public Text GemText;

	protected override WindowType GetWindowType()
	{
        return WindowType.lose;
	}

    protected override void InitWindow()
	{
	}
	
	protected override IEnumerator OnProcess_Open()
	{
        Init();

		yield return null;
	}
	
	protected override IEnumerator OnProcess_Close()
	{
		yield return null;
	}

    protected override void OnEscapeProcess()
    {
    }
}
