using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;
using ProtoDefine.GameProtocol;

public class UIControl_SubWindow : MonoBehaviour
{
	/// <summary>
	/// The sub window type this control opens.
	/// </summary>
	public SubWindowType subWindowType;

	/// <summary>
	/// Opens subWindowType through the UI manager.
	/// </summary>
	public void OnClick()
	{
		UIMgr.OpenSubWindow(subWindowType);
	}
}
