/*
 * Keeps the game options in static fields, persists each one to PlayerPrefs, and applies some of
 * them to Unity's screen, frame-rate, quality and shader settings. Each Save writes its key and
 * updates the matching field. Each Load reads the key, using a Default_ constant or a literal as
 * fallback, and refreshes the field. ApplyOption is the startup pass that loads most options and
 * applies the low-spec quality level and shader keywords. Sleep timeout and battery saving take
 * effect as soon as they are saved or loaded, and the lobby theme is stored as a version-prefixed
 * string.
 */
using System;

using UnityEngine;

namespace DataStorage
{
	public static partial class Option_Game
	{
		/// <summary>
		/// Save and load of the sleep timeout map false to SleepTimeout.NeverSleep, so by default
		/// the screen is kept awake.
		/// </summary>
		public const bool Default_SleepTimeOut			= false;
		public const bool Default_PushNotice			= true;
		public const bool Default_BattleNotice			= false;
		public const bool Default_NormalBossSequence	= true;
		public const bool Default_SpecialBossSequence	= true;
		public const bool Default_SkillSequence			= true;
		public const bool Default_BatterySavingMode		= false;
		public const bool Default_LowSpecMode			= false;
		public const bool Default_useHUD_HPBarTimer		= true;
		public const bool Default_Combat_Text			= true;
		public const bool Default_Skill_Name			= true;
		public const bool Default_skill_icon			= false;
		public const bool Default_Skill_Thirdtone		= true;
		public const bool Default_Skill_Direction		= true;
		public const bool Default_BasicSort				= false;
		public const bool Default_LevelSort				= false;
		public const string Default_Class_Filter		= "";
		public const string Default_Attribute_Filter	= "";
		/// <summary>
		/// Used when no language was saved or the stored text does not parse as a LanguageType.
		/// </summary>
		public const LanguageType Default_Language		= global::LanguageType.English;

		/// <summary>
		/// Cached copies of the options, filled by the Load methods and kept in step by the Save
		/// methods; until ApplyOption runs they hold these initializers.
		/// </summary>
		public static LanguageType useLanguage				= Default_Language;

		/// <summary>
		/// Backed by the "option_battleNotice" key, through SaveBattleNotice and LoadBattleNotice.
		/// </summary>
		public static bool isBattleFisnish_Vibrate			= false;

		public static bool isBatterySavingMode				= false;
		public static bool isLowSpecMode					= false;
		/// <summary>
		/// The value the quality level and shader keywords were applied with. Only ApplyOption
		/// assigns it, so after SaveLowSpecMode it can differ from isLowSpecMode until ApplyOption
		/// runs again.
		/// </summary>
		public static bool isLowSpecMode_Fixed				= false;
		public static bool isBasicAlignSort					= false;
		public static bool isLevelAlignSort					= false;
		public static bool useSkillIcon						= false;

		/// <summary>
		/// ApplyOption does not load the two hero filters, so they stay empty until
		/// LoadHeroClassFilter or LoadHeroAttributeFilter runs.
		/// </summary>
		public static string useHeroInfoClassFilter			= string.Empty;
		public static string useHeroInfoAttributeFilter		= string.Empty;

		public static bool isPushNotice						= true;
		public static bool isNormalBossSequence				= true;
		public static bool isSpecialBossSequence			= true;
		public static bool isSkillSequence					= true;
		public static bool useHUD_HPBarTimer				= true;
		public static bool useCombatText					= true;
		public static bool useSkillDirection				= true;
		public static bool useSkillName						= true;
		public static bool useSkillThirdTone				= true;

		public static void ApplyOption()
		{
			// Passing false changes the language without sending the refresh event.
			LoadLanguage(false);
			LoadSleepTimeOut();
			LoadPushNotice();
			LoadBattleNotice();
			LoadNormalBossSequence();
			LoadSpecialBossSequence();
			LoadSkillSequence();
			// The flag is copied into isLowSpecMode_Fixed before ReflashLowSpecMode, which reads
			// only that copy; swapping the two lines would apply the previous value.
			isLowSpecMode_Fixed = LoadLowSpecMode();
			ReflashLowSpecMode();
			LoadBatterySavingMode();
			LoadHPBarTimer();
			LoadCombatText();
			LoadSkillDirection();
			LoadCombatSkillEffectIcon();
			LoadSkillName();
			LoadSkillThirdTone();
			LoadBasicSortAlign();
			LoadLevelSortAlign();
		}

		/// <summary>
		/// Writes every option's default back; the language only with _with_language.
		/// </summary>
		public static void Reset(bool _with_language)
		{
			if (_with_language)
			{
				SaveLanguage(Default_Language);
			}

			// Each Save also writes its cached field, and SaveSleepTimeOut and
			// SaveBatterySavingMode change the screen and frame-rate settings at once. The lobby
			// theme key is not reset.
			SaveSleepTimeOut(Default_SleepTimeOut);
			SavePushNotice(Default_PushNotice);
			SaveBattleNotice(Default_BattleNotice);
			SaveNormalBossSequence(Default_NormalBossSequence);
			SaveSpecialBossSequence(Default_SpecialBossSequence);
			SaveSkillSequence(Default_SkillSequence);
			SaveBatterySavingMode(Default_BatterySavingMode);
			SaveLowSpecMode(Default_LowSpecMode);
			SaveHPBarTimer(Default_useHUD_HPBarTimer);
			SaveCombatText(Default_Combat_Text);
			SaveCombatSkillEffectIcon(Default_skill_icon);
			SaveSkillName(Default_Skill_Name);
			SaveSkillThirdTone(Default_Skill_Thirdtone);
			SaveSkillDirection(Default_Skill_Direction);
			SaveBaiscSortAlign(Default_BasicSort);
			SaveLevelSortAlign(Default_LevelSort);
			SaveHeroClassFilter(Default_Class_Filter);
			SaveHeroAttributeFilter(Default_Attribute_Filter);
		}

		/// <summary>
		/// Stored as the enum name. It takes effect at the next LoadLanguage.
		/// </summary>
		public static void SaveLanguage(LanguageType _language)
		{
			PlayerPrefs.SetString("option_language", _language.ToString());
			useLanguage = _language;
		}
		/// <summary>
		/// Loads the stored language (Default_Language for none) into LocalizeMgr; with
		/// _send_event every label that listens refreshes.
		/// </summary>
		public static void LoadLanguage(bool _send_event)
		{
			LanguageType _language;
			// A missing key reads as an empty string, and Enum.TryParse fails on that as on an
			// unknown name, so both cases fall back to Default_Language.
			useLanguage = Enum.TryParse(PlayerPrefs.GetString("option_language"), out _language) ? _language : Default_Language;
			LocalizeMgr.ChangeLanguage(useLanguage, _send_event);
		}
		/// <summary>
		/// Returns the cached value, so right after SaveLanguage it already gives the new language,
		/// before LoadLanguage hands it to LocalizeMgr.
		/// </summary>
		public static LanguageType LanguageType()
		{
			return useLanguage;
		}

		public static void SaveSleepTimeOut(bool _is_on)
		{
			// The assignment to Screen.sleepTimeout applies the setting immediately, and its value
			// is what gets stored: SleepTimeout.SystemSetting when on, SleepTimeout.NeverSleep
			// when off.
			PlayerPrefs.SetInt("option_sleepTimeout", Screen.sleepTimeout = (_is_on == true) ? SleepTimeout.SystemSetting : SleepTimeout.NeverSleep);
		}
		/// <summary>
		/// Also applies the stored value to Screen.sleepTimeout. The result is true for any stored
		/// value other than NeverSleep, so SystemSetting gives true and a missing key gives false.
		/// </summary>
		public static bool LoadSleepTimeOut()
		{
			var Default = (int)SleepTimeout.NeverSleep;
			return ((Screen.sleepTimeout = PlayerPrefs.GetInt("option_sleepTimeout", Default)) == SleepTimeout.NeverSleep) == false;
		}

		public static void SavePushNotice(bool _is_on)
		{
			PlayerPrefs.SetInt("option_pushNotice", (_is_on == true) ? 1 : 0);
			isPushNotice = _is_on;
		}
		public static bool LoadPushNotice()
		{
			var Default = Option_Game.Default_PushNotice ? 1 : 0;
			isPushNotice = PlayerPrefs.GetInt("option_pushNotice", Default) > 0;
			return isPushNotice;
		}

		public static void SaveBattleNotice(bool _is_on)
		{
			PlayerPrefs.SetInt("option_battleNotice", (_is_on == true) ? 1 : 0);
			isBattleFisnish_Vibrate = _is_on;
		}
		public static bool LoadBattleNotice()
		{
			var Default = Option_Game.Default_BattleNotice ? 1 : 0;
			isBattleFisnish_Vibrate = PlayerPrefs.GetInt("option_battleNotice", Default) > 0;

			return isBattleFisnish_Vibrate;
		}

		public static void SaveNormalBossSequence(bool _is_on)
		{
			PlayerPrefs.SetInt("option_normalBossSequence", (_is_on == true) ? 1 : 0);
			isNormalBossSequence = _is_on;
		}
		public static bool LoadNormalBossSequence()
		{
			var Default = Option_Game.Default_NormalBossSequence ? 1 : 0;
			isNormalBossSequence = PlayerPrefs.GetInt("option_normalBossSequence", Default) > 0;
			return isNormalBossSequence;
		}

		public static void SaveSpecialBossSequence(bool _is_on)
		{
			PlayerPrefs.SetInt("option_specialBossSequence", (_is_on == true) ? 1 : 0);
			isSpecialBossSequence = _is_on;
		}
		public static bool LoadSpecialBossSequence()
		{
			var Default = Option_Game.Default_SpecialBossSequence ? 1 : 0;
			isSpecialBossSequence = PlayerPrefs.GetInt("option_specialBossSequence", Default) > 0;
			return isSpecialBossSequence;
		}

		public static void SaveSkillSequence(bool _is_on)
		{
			PlayerPrefs.SetInt("option_skillSequence", (_is_on == true) ? 1 : 0);
			isSkillSequence = _is_on;
		}
		public static bool LoadSkillSequence()
		{
			var Default = Option_Game.Default_SkillSequence ? 1 : 0;
			isSkillSequence = PlayerPrefs.GetInt("option_skillSequence", Default) > 0;
			return isSkillSequence;
		}

		/// <summary>
		/// Saving, like loading, applies the frame rate at once.
		/// </summary>
		public static void SaveBatterySavingMode(bool _is_on)
		{
			PlayerPrefs.SetInt("option_batterySavingMode", (_is_on == true) ? 1 : 0);
			isBatterySavingMode = _is_on;
			ReflashBatterySavingMode();
		}
		public static bool LoadBatterySavingMode()
		{
			var Default = Option_Game.Default_BatterySavingMode ? 1 : 0;
			isBatterySavingMode = PlayerPrefs.GetInt("option_batterySavingMode", Default) > 0;
			ReflashBatterySavingMode();
			return isBatterySavingMode;
		}
		/// <summary>
		/// vSyncCount has to be 0 because Unity ignores targetFrameRate while vSync is on. The cap
		/// is 15 frames per second in battery saving mode and 30 otherwise.
		/// </summary>
		private static void ReflashBatterySavingMode()
		{
			QualitySettings.vSyncCount = 0;
			Application.targetFrameRate = isBatterySavingMode ? 15 : 30;
		}

		/// <summary>
		/// The quality level follows at the next ApplyOption, as with LoadLowSpecMode.
		/// </summary>
		public static void SaveLowSpecMode(bool _is_on)
		{
			PlayerPrefs.SetInt("option_lowSpecMode", (_is_on == true) ? 1 : 0);
			isLowSpecMode = _is_on;
		}
		/// <summary>
		/// Only refreshes isLowSpecMode; the quality level changes through ApplyOption's copy into
		/// isLowSpecMode_Fixed.
		/// </summary>
		public static bool LoadLowSpecMode()
		{
			var Default = Option_Game.Default_LowSpecMode ? 1 : 0;
			isLowSpecMode = PlayerPrefs.GetInt("option_lowSpecMode", Default) > 0;
			return isLowSpecMode;
		}
		/// <summary>
		/// Reads isLowSpecMode_Fixed, not isLowSpecMode, and uses it to pick index 0 or 1 in
		/// Unity's quality level list.
		/// </summary>
		private static void ReflashLowSpecMode()
		{
			// 최적화 퀄리티로 낮추고 Shader Keyword 로 질을 올린다
			if(isLowSpecMode_Fixed == true)			QualitySettings.SetQualityLevel(0);
			else									QualitySettings.SetQualityLevel(1);

			// The ON and OFF keywords are switched as a pair, with one disabled before the other
			// is enabled, so only one of them is enabled globally at a time.
			if(isLowSpecMode_Fixed == true)
			{
				Shader.DisableKeyword("LOW_SPEC_MODE_OFF");
				Shader.EnableKeyword("LOW_SPEC_MODE_ON");
			}
			else
			{
				Shader.DisableKeyword("LOW_SPEC_MODE_ON");
				Shader.EnableKeyword("LOW_SPEC_MODE_OFF");
			}
		}
	
		/// <summary>
		/// Reads only the single character after the first underscore, so the type must be one
		/// digit: "2.0.9_3" gives 3, and a saved 12 reads as 1. With no key saved it returns 0. A
		/// string without an underscore reads its first character instead, and a non-digit there
		/// makes Convert.ToInt32 throw a FormatException.
		/// </summary>
		public static int LoadLobbyThemeType()
		{
			var Key = "option_lobbyTheme";

			var themeData = PlayerPrefs.GetString(Key);
			if(string.IsNullOrEmpty(themeData) == false)
			{
				var index = themeData.IndexOf("_");
				var type = themeData[index + 1].ToString();
				return System.Convert.ToInt32(type);
			}
			else return 0;
		}

		/// <summary>
		/// Stored as "2.0.9_<type>": the lobby reads the type only under that theme version.
		/// </summary>
		public static void SaveLobbyThemeType(int _type)
		{
			PlayerPrefs.SetString("option_lobbyTheme", "2.0.9_" + _type);
		}

		/// <summary>
		/// Returns the text before the first underscore, e.g. "2.0.9" from "2.0.9_3", or an empty
		/// string when nothing was saved. A saved string must contain an underscore, or Substring
		/// receives IndexOf's -1 and throws.
		/// </summary>
		public static string LoadLobbyThemeVersion()
		{
			var Key = "option_lobbyTheme";

			var themeData = PlayerPrefs.GetString(Key);
			if(string.IsNullOrEmpty(themeData) == false)
			{
				var index = themeData.IndexOf("_");
				var version = themeData.Substring(0, index);
				return version;
			}
			else return string.Empty;
		}

		public static void SaveHPBarTimer(bool _is_on)
		{
			PlayerPrefs.SetInt("option_useHUD_HPBarTimer", (_is_on == true) ? 1 : 0);
			useHUD_HPBarTimer = _is_on;
		}
		/// <summary>
		/// The literal fallback of true matches Default_useHUD_HPBarTimer; keep the two equal so a
		/// fresh install and Reset give the same value.
		/// </summary>
		public static bool LoadHPBarTimer()
		{
			var Default = true ? 1 : 0;
			useHUD_HPBarTimer = PlayerPrefs.GetInt("option_useHUD_HPBarTimer", Default) > 0;
			return useHUD_HPBarTimer;
		}

		public static void SaveCombatText(bool _is_on)
		{
			PlayerPrefs.SetInt("option_combat_text", (_is_on == true) ? 1 : 0);
			useCombatText = _is_on;
		}
		/// <summary>
		/// The fallback true matches Default_Combat_Text.
		/// </summary>
		public static bool LoadCombatText()
		{
			var Default = true ? 1 : 0;
			useCombatText = PlayerPrefs.GetInt("option_combat_text", Default) > 0;
			return useCombatText;
		}

		public static void SaveCombatSkillEffectIcon(bool _is_on)
		{
			PlayerPrefs.SetInt("option_combat_skill_effect_icon", (_is_on == true) ? 1 : 0);
			useSkillIcon = _is_on;
		}
		/// <summary>
		/// The fallback false matches Default_skill_icon, so the skill effect icon starts off.
		/// </summary>
		public static bool LoadCombatSkillEffectIcon()
		{
			var Default = false ? 1 : 0;
			useSkillIcon = PlayerPrefs.GetInt("option_combat_skill_effect_icon", Default) > 0;
			return useSkillIcon;
		}

		public static void SaveSkillName(bool _is_on)
		{
			PlayerPrefs.SetInt("option_skill_name", (_is_on == true) ? 1 : 0);
			useSkillName = _is_on;
		}
		/// <summary>
		/// The fallback true matches Default_Skill_Name; the third-tone and direction loads below
		/// follow the same pattern with their own defaults.
		/// </summary>
		public static bool LoadSkillName()
		{
			var Default = true ? 1 : 0;
			useSkillName = PlayerPrefs.GetInt("option_skill_name", Default) > 0;
			return useSkillName;
		}

		public static void SaveSkillThirdTone(bool _is_on)
		{
			PlayerPrefs.SetInt("option_skill_third_tone", (_is_on == true) ? 1 : 0);
			useSkillThirdTone = _is_on;
		}
		public static bool LoadSkillThirdTone()
		{
			var Default = true ? 1 : 0;
			useSkillThirdTone = PlayerPrefs.GetInt("option_skill_third_tone", Default) > 0;
			return useSkillThirdTone;
		}

		public static void SaveSkillDirection(bool _is_on)
		{
			PlayerPrefs.SetInt("option_skill_direction", (_is_on == true) ? 1 : 0);
			useSkillDirection = _is_on;
		}
		public static bool LoadSkillDirection()
		{
			var Default = true ? 1 : 0;
			useSkillDirection = PlayerPrefs.GetInt("option_skill_direction", Default) > 0;
			return useSkillDirection;
		}

		// 영웅 보유 리스트 기본정렬용
		public static void SaveBaiscSortAlign(bool _is_on)
		{
			// Any stored value above 0 reads back as on in LoadBasicSortAlign; Reset writes
			// Default_BasicSort here.
			PlayerPrefs.SetInt("BasicAlignSort", (_is_on == true) ? 1 : 0);
			isBasicAlignSort = _is_on;
		}
		public static bool LoadBasicSortAlign()
		{
			var Default = Option_Game.Default_BasicSort ? 1 : 0;
			isBasicAlignSort = PlayerPrefs.GetInt("BasicAlignSort", Default) > 0;

			return isBasicAlignSort;
		}

		// 영웅 보유 리스트 레벨정렬용
		public static void SaveLevelSortAlign(bool isOn)
		{
			PlayerPrefs.SetInt("LevelAlignSort", (isOn == true) ? 1 : 0);
			isLevelAlignSort = isOn;
		}
		public static bool LoadLevelSortAlign()
		{
			// The literal fallback 0 gives false, the same value as Default_LevelSort.
			isLevelAlignSort = (PlayerPrefs.GetInt("LevelAlignSort", 0) > 0);

			return isLevelAlignSort;
		}

		public static void SaveHeroClassFilter(string _filter)
		{
			// An empty string is the default that Reset writes; a missing key also loads as empty
			// through Default_Class_Filter.
			PlayerPrefs.SetString("HeroInfoClassFilter", _filter);
			useHeroInfoClassFilter = _filter;
		}
		public static string LoadHeroClassFilter()
		{
			var Default = Option_Game.Default_Class_Filter;
			useHeroInfoClassFilter = PlayerPrefs.GetString("HeroInfoClassFilter", Default);
			return useHeroInfoClassFilter;
		}

		public static void SaveHeroAttributeFilter(string _filter)
		{
			PlayerPrefs.SetString("HeroInfoAttributeFilter", _filter);
			useHeroInfoAttributeFilter = _filter;
		}
		public static string LoadHeroAttributeFilter()
		{
			var Default = Option_Game.Default_Attribute_Filter;
			useHeroInfoAttributeFilter = PlayerPrefs.GetString("HeroInfoAttributeFilter", Default);
			return useHeroInfoAttributeFilter;
		}
	}
}
