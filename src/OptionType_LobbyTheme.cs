using UnityEngine;


public partial class OptionType_LobbyTheme : MonoBehaviour
{
	/// <summary>
	/// 로비 테마 이름
	/// </summary>
	public LocalizeString themeName;

	/// <summary>
	/// Called on each enable of the game options, so the theme name follows the current selection.
	/// </summary>
	public void Init()
	{
		SetThemeName();
	}
}
