/*
 * Lets the player pick a language with toggles: InitToggle marks the stored language and binds
 * each found toggle, OnValueChanged records the last toggle switched on, and OnDisable saves and
 * reloads the language only when that choice differs from the one last applied.
 */
using ProtoDefine;

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 언어 설정
/// </summary>
public partial class OptionUI_Language : MonoBehaviour
{
	[System.Serializable]
	public struct LanguageToggleObject
	{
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

	/// <summary>
	/// 언어 토글
	/// </summary>
	public LanguageToggleObject languageToggle;

	/// <summary>
	/// The language last applied; it is compared with _seletedLanguageType on disable to decide
	/// whether to save.
	/// </summary>
	LanguageType _tryChangeLanguageType;
	LanguageType _seletedLanguageType;

	void Awake()
	{
		InitToggle();
	}

	/// <summary>
	/// 패널이 닫힐 때 고른 언어를 저장하고 라벨을 그 언어로 바꾼다
	/// </summary>
	void OnDisable()
	{
		if ( _seletedLanguageType != _tryChangeLanguageType )
		{
			_tryChangeLanguageType = _seletedLanguageType;
			DataStorage.Option_Game.SaveLanguage( _seletedLanguageType );
			DataStorage.Option_Game.LoadLanguage( true );
		}
	}

	/// <summary>
	/// 현재 언어의 토글만 켜고 토글 변경 이벤트 등록
	/// </summary>
	void InitToggle()
	{
		_seletedLanguageType = DataStorage.Option_Game.LanguageType();
		_tryChangeLanguageType = _seletedLanguageType;

		// Walks every LanguageType value; each iteration gets its own _type variable, so each
		// lambda keeps its own language.
		foreach ( LanguageType _type in System.Enum.GetValues( typeof( LanguageType ) ) )
		{
			Toggle _toggle = GetToggle( _type );
			if ( null != _toggle )
			{
				// isOn is set before the listener is added, so this initial state does not fire
				// OnValueChanged.
				_toggle.isOn = ( _type == _seletedLanguageType );
				_toggle.onValueChanged.AddListener( ( bool _value ) => OnValueChanged( _type, _value ) );
			}
		}
	}

	void OnValueChanged( LanguageType _type, bool _value )
	{
		// Toggles switching off are ignored; only a toggle turning on changes the selection.
		if ( _value && _seletedLanguageType != _type )
		{
			_seletedLanguageType = _type;
		}
	}

	/// <summary>
	/// 토글 추출
	/// </summary>
	/// <param name="_type">언어 타입</param>
	Toggle GetToggle( LanguageType _type )
	{
		// Types without a case here return null, so InitToggle binds no toggle for them.
		switch ( _type )
		{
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
		}

		return null;
	}
}
