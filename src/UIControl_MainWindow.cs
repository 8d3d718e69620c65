using UnityEngine;
using UnityEngine.UI;

public class UIControl_MainWindow : MonoBehaviour
{
	public WindowType windowType;

	/// <summary>
	/// Opens windowType through the UI manager.
	/// </summary>
	public void OnClick()
	{
		UIMgr.OpenWindow(windowType);
	}

	/// <summary>
	/// Opens the HiveSDK Mercury view, passing false.
	/// </summary>
	public void Open_Hive_ShowMercury()
	{
		HiveSDKMgr.Instance.Show_Mercury(false);
	}
}
