/*
 * Binds nine settings sliders to stored options. Awake loads each stored value into its slider,
 * then adds listeners that only mark the option's bit in _optionChangedFlag; OnDisable saves just
 * the marked options and clears their bits. Volumes are stored as the slider value, every other
 * option as on when the value is above 0. Index, flag and slider are mapped by two switch methods
 * that the loops walk from 0 to OPTION_FLAG_MAX_COUNT - 1.
 */
using ProtoDefine;

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 설정 게임 컨트롤
/// </summary>
public partial class OptionUI_Game : MonoBehaviour
{
	[System.Serializable]
	public struct OptionSliderObject
	{
		public Slider BGMVolume;
		public Slider EffectVolume;

		public Slider PushNotice;
		public Slider BattleNotice;

		public Slider NormalBossSequence;
		public Slider specialBossSequence;
		public Slider SkillSequence;

		public Slider BatterySavingMode;

		public Slider LowSpecMode;
	}

	/// <summary>
	/// 옵션 체크 플래그
	/// </summary>
	[System.Flags]
	public enum GameOptionFlag
	{
		None = 0x00,            // 빈값

		BGMVolume = 0x01,       // BGM 볼륨
		EffectVolume = 0x02,    // 이펙트 볼륨
		PushNotice = 0x04,      // Push 알림
		BattleNotice = 0x08,    // 전투 알림
		NormalBossSequence = 0x10,  // 일반 보스 연출 사용
		SpecialBossSequence = 0x20, // 특수 보스 연출 사용
		SkillSequence = 0x40,   // 특수 스킬 사용시 연출 사용
		BatterySavingMode = 0x80,   // 절전 모드
		LowSpecMode = 0x100,   // 저사양 모드
	}

	/// <summary>
	/// Must equal the number of cases in GetOptionIndexToFlag; indexes 0 to 8 each map to one flag,
	/// and any other index gives None, which has no slider.
	/// </summary>
	private const int OPTION_FLAG_MAX_COUNT = 9;

	public OptionSliderObject optionSlider;	// 옵션 슬라이더 배열
	public OptionType_LobbyTheme lobbyTheme; // 로비 테마

	/// <summary>
	/// Bit set of options changed since the last save; touching BGM and LowSpecMode, for example,
	/// gives 0x01 | 0x100 = 0x101.
	/// </summary>
	private GameOptionFlag _optionChangedFlag = GameOptionFlag.None;

	void AddChangedFlag(GameOptionFlag _flag)
	{
		_optionChangedFlag |= _flag;
	}

	void RemoveChangedFlag(GameOptionFlag _flag)
	{
		_optionChangedFlag &= ~_flag;
	}

	bool IsChangedFlag(GameOptionFlag _flag)
	{
		return (0 != (_optionChangedFlag & _flag));
	}

	void Awake()
	{
		// Loading runs before the listeners are attached, so setting slider values here does not
		// mark any option as changed.
		LoadOption();	// 옵션 로드
		InitEvent();
	}

	void OnEnable()
	{
		// The lobby theme label is refreshed on every enable, since the theme is not one of the
		// sliders loaded once in Awake.
		if ( null != lobbyTheme )
		{
			lobbyTheme.Init();
		}
	}

	void OnDisable()
	{
		SaveOption();	// 옵션 저장
	}

	/// <summary>
	/// 슬라이더 변경 이벤트 등록
	/// </summary>
	void InitEvent()
	{
		for ( int i = 0;i < OPTION_FLAG_MAX_COUNT; i++ )
		{
			// The flag is declared inside the loop body, so each lambda captures its own value
			// rather than the last one.
			GameOptionFlag _option_type = GetOptionIndexToFlag( i );

			Slider _slider = GetOptionSlider( _option_type );
			if ( null != _slider )
			{
				_slider.onValueChanged.AddListener((float _value) =>
				{
					OnValueChanged( _option_type, _value );
				});

			}
		}
	}

	/// <summary>
	/// 슬라이더 변경 이벤트 삭제
	/// </summary>
	void ReleaseEvent()
	{
		for ( int i = 0;i < OPTION_FLAG_MAX_COUNT; i++ )
		{
			GameOptionFlag _option_type = GetOptionIndexToFlag( i );

			Slider _slider = GetOptionSlider( _option_type );
			if ( null != _slider )
			{
				_slider.onValueChanged.RemoveAllListeners();
			}
		}
	}

	/// <summary>
	/// 슬라이더 변경: 저장할 옵션으로 표시 (패널이 꺼질 때 저장)
	/// </summary>
	void OnValueChanged( GameOptionFlag _type, float _value )
	{
		// The value itself is ignored; SaveOption reads it back from the slider when the panel is
		// disabled.
		AddChangedFlag( _type );
	}

	/// <summary>
	/// 최근 BGM명 얻기
	/// </summary>
	/// <returns>최근 BGM명</returns>
	string GetCurBGMName()
	{
		return "default_lobby";
	}

	/// <summary>
	/// 옵션 로딩
	/// </summary>
	void LoadOption()
	{
		for ( int i = 0;i < OPTION_FLAG_MAX_COUNT; i++ )
		{
			LoadOption( GetOptionIndexToFlag( i ) );
		}
	}

	/// <summary>
	/// 옵션 저장
	/// </summary>
	void SaveOption()
	{
		for ( int i = 0;i < OPTION_FLAG_MAX_COUNT; i++ )
		{
			SaveOption( GetOptionIndexToFlag( i ) );
		}
	}

	/// <summary>
	/// 옵션 로딩
	/// </summary>
	/// <param name="_type">옵션 타입</param>
	void LoadOption( GameOptionFlag _type )
	{
		Slider _slider = GetOptionSlider( _type );
		if ( null == _slider )
		{
			return;
		}

		switch ( _type )
		{
		case GameOptionFlag.BGMVolume:
			_slider.value = DataStorage.Option_Sound.LoadBGMVolume();
			break;

		case GameOptionFlag.EffectVolume:
			_slider.value = DataStorage.Option_Sound.LoadEffectVolume();
			break;

		case GameOptionFlag.PushNotice:
			// On/off options are stored as booleans and shown as slider value 1 or 0.
			_slider.value = DataStorage.Option_Game.LoadPushNotice() ? 1.0f : 0.0f;
			break;

		case GameOptionFlag.BattleNotice:
			_slider.value = DataStorage.Option_Game.LoadBattleNotice() ? 1.0f : 0.0f;
			break;

		case GameOptionFlag.NormalBossSequence:
			_slider.value = DataStorage.Option_Game.LoadNormalBossSequence() ? 1.0f : 0.0f;
			break;

		case GameOptionFlag.SpecialBossSequence:
			_slider.value = DataStorage.Option_Game.LoadSpecialBossSequence() ? 1.0f : 0.0f;
			break;

		case GameOptionFlag.SkillSequence:
			_slider.value = DataStorage.Option_Game.LoadSkillSequence() ? 1.0f : 0.0f;
			break;

		case GameOptionFlag.BatterySavingMode:
			_slider.value = DataStorage.Option_Game.LoadBatterySavingMode() ? 1.0f : 0.0f;
			break;

		case GameOptionFlag.LowSpecMode:
			_slider.value = DataStorage.Option_Game.LoadLowSpecMode() ? 1.0f : 0.0f;
			break;
		}
	}

	/// <summary>
	/// 옵션 저장
	/// </summary>
	/// <param name="_type">옵션 타입</param>
	void SaveOption( GameOptionFlag _type )
	{
		// Unchanged options are skipped; the bit is cleared before the slider check, so an option
		// with no slider assigned is not retried.
		if ( !IsChangedFlag( _type ) )
		{
			return;
		}

		RemoveChangedFlag( _type );

		Slider _slider = GetOptionSlider( _type );
		if ( null == _slider )
		{
			return;
		}

		switch ( _type )
		{
		case GameOptionFlag.BGMVolume:
			// Volumes save the slider value unchanged, unlike the on/off options below.
			DataStorage.Option_Sound.SaveBGMVolume( _slider.value );
			break;

		case GameOptionFlag.EffectVolume:
			DataStorage.Option_Sound.SaveEffectVolume( _slider.value );
			break;

		case GameOptionFlag.PushNotice:
			// Any value above 0 counts as on, so 0.3 saves true and 0 saves false.
			DataStorage.Option_Game.SavePushNotice( _slider.value > 0.0f );
			break;

		case GameOptionFlag.BattleNotice:
			DataStorage.Option_Game.SaveBattleNotice( _slider.value > 0.0f );
			break;

		case GameOptionFlag.NormalBossSequence:
			DataStorage.Option_Game.SaveNormalBossSequence( _slider.value > 0.0f );
			break;

		case GameOptionFlag.SpecialBossSequence:
			DataStorage.Option_Game.SaveSpecialBossSequence( _slider.value > 0.0f );
			break;

		case GameOptionFlag.SkillSequence:
			DataStorage.Option_Game.SaveSkillSequence( _slider.value > 0.0f );
			break;

		case GameOptionFlag.BatterySavingMode :
			DataStorage.Option_Game.SaveBatterySavingMode( _slider.value > 0.0f );
			break;

		case GameOptionFlag.LowSpecMode:
			DataStorage.Option_Game.SaveLowSpecMode(_slider.value > 0.0f);
			break;
		}
	}

	///<summary>
	/// 타입에 맞는 옵션 슬라이더 얻기.
	/// <param name="_type">얻고자 하는 옵션 슬라이더 타입.</param>
	///</summary>
	Slider GetOptionSlider( GameOptionFlag _type )
	{
		// Returns null for None and for any combined flags, since each case matches a single bit;
		// every caller skips a null slider.
		switch ( _type )
		{
		case GameOptionFlag.BGMVolume:
			return optionSlider.BGMVolume;

		case GameOptionFlag.EffectVolume:
			return optionSlider.EffectVolume;

		case GameOptionFlag.PushNotice:
			return optionSlider.PushNotice;

		case GameOptionFlag.BattleNotice:
			return optionSlider.BattleNotice;

		case GameOptionFlag.NormalBossSequence:
			return optionSlider.NormalBossSequence;

		case GameOptionFlag.SpecialBossSequence:
			return optionSlider.specialBossSequence;

		case GameOptionFlag.SkillSequence:
			return optionSlider.SkillSequence;

		case GameOptionFlag.BatterySavingMode :
			return optionSlider.BatterySavingMode;

		case GameOptionFlag.LowSpecMode:
			return optionSlider.LowSpecMode;
		}

		return null;
	}

	///<summary>
	/// 옵션 슬라이더 배열 인덱스를 옵션 플래그 값으로 전환.
	/// <param name="_index">옵션 슬라이더 배열 인덱스.</param>
	///</summary>
	GameOptionFlag GetOptionIndexToFlag( int _index )
	{
		switch ( _index )
		{
		case 0:
			return GameOptionFlag.BGMVolume;

		case 1:
			return GameOptionFlag.EffectVolume;

		case 2:
			return GameOptionFlag.PushNotice;

		case 3:
			return GameOptionFlag.BattleNotice;

		case 4:
			return GameOptionFlag.NormalBossSequence;

		case 5:
			return GameOptionFlag.SpecialBossSequence;

		case 6:
			return GameOptionFlag.SkillSequence;

		case 7:
			return GameOptionFlag.BatterySavingMode;

		case 8:
			return GameOptionFlag.LowSpecMode;
		}

		return GameOptionFlag.None;
	}
}
