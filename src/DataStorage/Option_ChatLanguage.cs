using System;

using UnityEngine;

namespace DataStorage
{
	public static partial class Option_ChatLanguage
	{
		/// <summary>
		/// Not const, so it can be reassigned at runtime; Reset and Logout save whatever value it
		/// holds then.
		/// </summary>
		public static LanguageType Default_Language = LanguageType.Unknown;		// 기본 언어 입니다.

		public static LanguageType useChatLanguage = Default_Language;	// 플레이어에게 적용되는 언어 입니다.

		public static void Reset()
		{
			SaveChatLanguage( Default_Language );
		}

		public static void Logout()
		{
			Reset();
		}

		public static void ApplyOption()
		{
			LoadChatLanguage();
		}

		/// <summary>
		/// Stored as the enum name, e.g. "Unknown", not as a number.
		/// </summary>
		public static void SaveChatLanguage( LanguageType _language )
		{
			useChatLanguage = _language;
			PlayerPrefs.SetString( "ChatLanguage", useChatLanguage.ToString() );
		}

		/// <summary>
		/// A name that is no LanguageType, or none stored, loads as Default_Language.
		/// </summary>
		public static LanguageType LoadChatLanguage()
		{
			LanguageType _language;
			useChatLanguage = Enum.TryParse( PlayerPrefs.GetString( "ChatLanguage" ), out _language ) ? _language : Default_Language;
			return useChatLanguage;
		}
	}
}
