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

	/// <summary>
	/// 다음 로비 테마로 (Default ~ Summer 순환), 저장 후 로비에 알린다
	/// </summary>
	public void OnClick_ChangeTheme()
	{
		int next = (int)savedTheme % ((int)LobbyThemeType.Max - 1) + 1;
		DataStorage.Option_Game.SaveLobbyThemeType(next);
		SetThemeName();
		LobbyMgr.Instance.ChangeLobbyTheme((LobbyThemeType)next);
	}

	LobbyThemeType savedTheme => (LobbyThemeType)Mathf.Max((int)LobbyThemeType.Default, DataStorage.Option_Game.LoadLobbyThemeType());

	/// <summary>
	/// 저장된 로비 테마의 이름 (locale key "ui_lobby_theme_" + 테마), 저장된 것이 없으면 로비가 읽는 기본 테마
	/// </summary>
	void SetThemeName()
	{
		if (null != themeName)
		{
			themeName.SetLocaleKey("ui_lobby_theme_" + savedTheme.ToString().ToLower());
		}
	}
}
