/*
 * Lets the player pick a chat language from toggles and, on OK, saves it and raises a static
 * event. InitWindow marks the stored language's toggle and wires each mapped toggle to
 * OnValueChanged, which records the last language switched on. OnClickOK compares that choice with
 * the last saved one, so the save and the event happen only on a change. The chat window listens
 * to the event and moves the account to a channel in the new language.
 */
using System;
using System.Collections;
using UnityEngine.UI;

public partial class ChatLanguageOption : SubWindow
{
	[Serializable]
	public struct LanguageToggleObject
	{
		public Toggle Global;
		public Toggle English;
		public Toggle Korean;
		public Toggle Japanese;
		public Toggle ChineseSimplified;
		public Toggle ChineseTraditional;
		public Toggle French;
		public Toggle German;
		public Toggle Russian;
		public Toggle Portuguese;
		public Toggle Spanish;
		public Toggle BahasaIndonesia;
		public Toggle BahasaMalaysia;
		public Toggle Vietnamese;
		public Toggle Thai;
	}

	public LanguageToggleObject languageToggle;

	/// <summary>
	/// Language whose toggle was last switched on; it stays pending until OK.
	/// </summary>
	private LanguageType _seletedLanguageType;
	/// <summary>
	/// Language last saved; OnClickOK compares the selection with it so that an unchanged choice is
	/// neither saved nor announced.
	/// </summary>
	private LanguageType _tryChangeLanguageType;

	/// <summary>
	/// Static, so a listener can subscribe without a reference to this window; it is null when
	/// nobody listens.
	/// </summary>
	public static Action<LanguageType> eventChangeLanguageType;

	protected override void InitWindow()
	{
		this.InitToggle();
	}

	protected override IEnumerator OnProcess_Open()
	{
		yield return null;
	}

	protected override IEnumerator OnProcess_Close()
	{
		yield return null;
	}

	protected override SubWindowType GetWindowType()
	{
		return SubWindowType.chatLanguageOption;
	}

	/// <summary>
	/// Turns on only the toggle of the chat language in use and listens to every toggle.
	/// </summary>
	private void InitToggle()
	{
		_seletedLanguageType = DataStorage.Option_ChatLanguage.useChatLanguage;
		_tryChangeLanguageType = _seletedLanguageType;

		foreach (LanguageType _type in Enum.GetValues(typeof(LanguageType)))
		{
			Toggle _toggle = GetToggle(_type);
			if (null != _toggle)
			{
				_toggle.isOn = (_type == _seletedLanguageType);
				_toggle.onValueChanged.AddListener((bool _value) => OnValueChanged(_type, _value));
			}
		}
	}

	/// <summary>
	/// OK button: keeps the selected chat language and tells the chat window, then closes.
	/// </summary>
	public void OnClickOK()
	{
		if (false == _tryChangeLanguageType.Equals(_seletedLanguageType))
		{
			_tryChangeLanguageType = _seletedLanguageType;
			DataStorage.Option_ChatLanguage.SaveChatLanguage(_seletedLanguageType);

			if (null != eventChangeLanguageType)
			{
				eventChangeLanguageType(_seletedLanguageType);
			}
		}

		CloseWindow();
	}

	private void OnValueChanged(LanguageType _type, bool _value)
	{
		// A toggle turning off is ignored, so the selection is always the last toggle turned on.
		if (_value)
		{
			if (false == _seletedLanguageType.Equals(_type))
			{
				_seletedLanguageType = _type;
			}
		}
	}
	
	private Toggle GetToggle(LanguageType _type)
	{
		switch (_type)
		{
		case LanguageType.Global:
			return languageToggle.Global;
		case LanguageType.English:
			return languageToggle.English;
		case LanguageType.Korean:
			return languageToggle.Korean;
		case LanguageType.Japanese:
			return languageToggle.Japanese;
		case LanguageType.ChineseSimplified:
			return languageToggle.ChineseSimplified;
		case LanguageType.ChineseTraditional:
			return languageToggle.ChineseTraditional;
		case LanguageType.French:
			return languageToggle.French;
		case LanguageType.German:
			return languageToggle.German;
		case LanguageType.Russian:
			return languageToggle.Russian;
		case LanguageType.Thai:
			return languageToggle.Thai;
		// Languages with no case here give null, so InitToggle neither sets nor listens to their
		// toggles.
		default:
			break;
		}
		return null;
	}

}
