using UnityEngine;
using System.Collections.Generic;

namespace DataStorage
{
	/// <summary>
	/// Static store for play flags, new-item markers, popup timings, last server and block notices,
	/// all in PlayerPrefs.
	/// </summary>
	public static class PlayInfo
	{
		public const bool Default_Macro = false;						// 기본 옵션 값 - 매크로
		public const bool Default_Review = false;						// 리뷰
		/// <summary>
		/// Not const, because LoadPrologue overwrites it from the Hive login type; the new value
		/// then also changes what Reset saves.
		/// </summary>
		public static bool Default_Prologue = true;						// 프롤로그

		public static bool usePrologue = Default_Prologue;				// 로그인 시 프롤로그 모드 출력 유무 (HIVE_10 API 에서는 이미 로그인 했기 때문에 프롤로그 패킷을 보내도 무시됨. 그래서 우리가 처리해줌)
		public static bool useMacro = false;
		public static bool useReview = false;

		/// <summary>
		/// Popup timings reset to -1 and auto-sell to 0, the same as Logout, so a reset also clears
		/// them.
		/// </summary>
		public static void Reset()
		{
			// 지속 저장하므로 불러올 필요 없는 값들도 같이 체크
			SaveReview( Default_Review );
			SavePrologue( Default_Prologue );

			SaveMacroActive( Default_Macro );
			SavePopupPackage(-1);
			SaveMapPopupPackage(-1);
			SaveArenaPopupPackageTime(-1);
			SaveRunePopupPackage(-1);
			SaveLevelUpPackageTime(-1);
			SaveExploreAutoSellRune(0);
		}

		/// <summary>
		/// Reads the prologue, review and macro flags into their use fields.
		/// </summary>
		public static void ApplyOption()
		{
			LoadPrologue();
			LoadReview();
			LoadMacro();
		}

		public static void Logout()
		{
			SavePopupPackage(-1);
			SaveMapPopupPackage(-1);
			SaveArenaPopupPackageTime(-1);
			SaveRunePopupPackage(-1);
			SaveLevelUpPackageTime(-1);
			SaveExploreAutoSellRune(0);
		}

		/// <summary>
		/// 게임 프롤로그 상태 저장
		/// </summary>
		/// <param name="_is_on"></param>
		public static void SavePrologue( bool _is_on )
		{
			PlayerPrefs.SetInt( "Prologue", ( _is_on ? 1 : 0 ) );
			usePrologue = _is_on;
		}

		/// <summary>
		/// 게임 프롤로그 상태 불러오기
		/// </summary>
		/// <returns></returns>
		public static bool LoadPrologue()
		{
			// Only takes effect when no "Prologue" key is stored yet, since the default is used
			// just for a missing key.
			if ( HiveSDKMgr.useHive )
				Default_Prologue = ( HiveSDKMgr.Instance.hive_loginType == ProtoDefine.GameProtocol.LoginType.LOGIN_HIVE10 );
			int _is_on = ( Default_Prologue ? 1 : 0 );
			usePrologue = ( PlayerPrefs.GetInt( "Prologue", _is_on ) > 0 );
			return usePrologue;
		}

		/// <summary>
		/// Review
		/// </summary>
		/// <param name="_is_on"></param>
		public static void SaveReview( bool _is_on )
		{
			PlayerPrefs.SetInt( "Review", ( _is_on ? 1 : 0 ) );
			useReview = _is_on;
		}

		/// <summary>
		/// Review
		/// </summary>
		/// <returns></returns>
		public static bool LoadReview()
		{
			int _is_on = ( Default_Review ? 1 : 0 );
			useReview = ( PlayerPrefs.GetInt( "Review", _is_on ) > 0 );
			return useReview;
		}

		/// <summary>
		/// 신규 획득 영웅 저장
		/// </summary>
		/// <param name="_serial_id"></param>
		/// <param name="_is_save"></param>
		public static void SaveNewActor( ulong _serial_id, bool _is_save )
		{
			int _save = ( _is_save ? 1 : 0);
			// One key per serial id, e.g. id 42 gives "NewActorSerialID42"; keys are never deleted
			// here, so they grow with every marked item.
			PlayerPrefs.SetInt( "NewActorSerialID" + _serial_id.ToString(), _save );
		}

		/// <summary>
		/// 신규 획득 영웅 불러오기
		/// </summary>
		/// <param name="_serial_id"></param>
		/// <returns></returns>
		public static int LoadNewActor( ulong _serial_id )
		{
			// 0 when never saved, same as unmarked.
			return PlayerPrefs.GetInt( "NewActorSerialID" + _serial_id.ToString() );
		}

		/// <summary>
		/// 신규 획득 룬 저장
		/// </summary>
		/// <param name="_set_id"></param>
		/// <param name="_serial_id"></param>
		/// <param name="_is_save"></param>
		public static void SaveNewRune(int _set_id, ulong _serial_id, bool _is_save )
		{
			int _save = ( _is_save ? 1 : 0);
			// The set key is shared by every item of that set, so marking one item overwrites the
			// set flag for all of them; Load reads only the serial key.
			PlayerPrefs.SetInt( "NewRuneSetID" + _set_id.ToString(), _save );
			PlayerPrefs.SetInt( "NewRuneSerialID" + _serial_id.ToString(), _save );
		}

		/// <summary>
		/// 신규 획득 룬 불러오기
		/// </summary>
		/// <param name="_serial_id"></param>
		/// <returns></returns>
		public static int LoadNewRune( ulong _serial_id )
		{
			return PlayerPrefs.GetInt( "NewRuneSerialID" + _serial_id.ToString(), 0 );
		}

		/// <summary>
		/// 신규 획득 악세사리 저장
		/// </summary>
		/// <param name="_set_id"></param>
		/// <param name="_serial_id"></param>
		/// <param name="_is_save"></param>
		public static void SaveNewAccessory(int _set_id, ulong _serial_id, bool _is_save)
		{
			int _save = ( _is_save ? 1 : 0);
			PlayerPrefs.SetInt( "NewAccSetID" + _set_id.ToString(), _save );
			PlayerPrefs.SetInt( "NewAccSerialID" + _serial_id.ToString(), _save );
		}

		/// <summary>
		/// 신규 획득 악세사리 불러오기
		/// </summary>
		/// <param name="_serial_id"></param>
		/// <returns></returns>
		public static int LoadNewAccessory( ulong _serial_id )
		{
			return PlayerPrefs.GetInt( "NewAccSerialID" + _serial_id.ToString(), 0);
		}

		/// <summary>
		/// macro Save
		/// </summary>
		/// <param name="_is_on"></param>
		public static void SaveMacroActive( bool _is_on )
		{
			int _is_on_int = ( _is_on ? 1 : 0 );
			PlayerPrefs.SetInt( "IsMacro", _is_on_int );
			useMacro = _is_on;
		}

		/// <summary>
		/// macro Load
		/// </summary>
		/// <returns></returns>
		public static bool LoadMacro()
		{
			int _is_on = ( Default_Macro ? 1 : 0 );
			useMacro = ( PlayerPrefs.GetInt( "IsMacro", _is_on ) > 0 );
			return useMacro;
		}

		public static void SaveMacroIndex(int slotIndex, int macroSkillIndex)
		{
			PlayerPrefs.SetInt("Macro_" + slotIndex.ToString(), macroSkillIndex);
		}

		public static int LoadMacroIndex(int slotIndex)
		{
			// 0 when the slot was never saved.
			return PlayerPrefs.GetInt("Macro_" + slotIndex, 0);
		}

		/// <summary>
		/// Review and prologue are each saved as on only when that login type is in the list; an
		/// empty list turns both off.
		/// </summary>
		public static void SaveReviceList( List<int> _ints )
		{
			bool _review = false;
			bool _prologue = false;
			for( int i = 0, Count = _ints.Count; i < Count; ++i )
			{
				if( _ints[i] == (int)ProtoDefine.GameProtocol.LoginType.LOGIN_REVIEW )
				{
					_review = true;
				}

				if( _ints[i] == (int)ProtoDefine.GameProtocol.LoginType.LOGIN_PROLOGUE )
				{
					_prologue = true;
				}
			}

			SaveReview( _review );
			SavePrologue( _prologue );
		}

		public static void SaveLastGameServer( string _game_server_type )
		{
			// Both keys get the same value; Load prefers "default_auth_server" and only falls back
			// to "last_game_server" when the first is empty.
			PlayerPrefs.SetString( "default_auth_server", _game_server_type );
			PlayerPrefs.SetString( "last_game_server", _game_server_type );
		}

		/// <summary>
		/// The argument is used only when neither key holds a non-empty value.
		/// </summary>
		public static string LoadLastGameServer( string _game_server_type = "" )
		{
			string _auth_server_name = PlayerPrefs.GetString( "default_auth_server" );
			if( !string.IsNullOrEmpty( _auth_server_name ) )
				return _auth_server_name;

			return PlayerPrefs.GetString( "last_game_server", _game_server_type );
		}

		/// <summary>
		/// 일일 상점 저장
		/// </summary>
		/// <param name="_dayOfWeek"></param>
		public static void SavePopupPackage( int _dayOfWeek )
		{
			PlayerPrefs.SetInt( "Popup_ShopPackage", _dayOfWeek );
		}

		/// <summary>
		/// 일일 상점 로드
		/// </summary>
		/// <returns></returns>
		public static int LoadPopupPackageTime()
		{
			// A missing key reads as 0, which differs from the -1 that Reset and Logout write.
			return PlayerPrefs.GetInt( "Popup_ShopPackage" );
		}

		/// <summary>
		/// 맵 팝업 저장
		/// </summary>
		/// <param name="_dayOfWeek"></param>
		public static void SaveMapPopupPackage( int _dayOfWeek )
		{
			PlayerPrefs.SetInt( "Popup_MapPackage", _dayOfWeek );
		}

		public static int LoadMapPopupPackageTime()
		{
			return PlayerPrefs.GetInt( "Popup_MapPackage" );
		}

		/// <summary>
		/// PVP 패키지 팝업 저장
		/// </summary>
		/// <param name="_dayOfWeek"></param>
		public static void SaveArenaPopupPackageTime( int _dayOfWeek )
		{
			PlayerPrefs.SetInt( "Popup_ArenaPackage", _dayOfWeek );
		}

		/// <summary>
		/// PVP 패키지 팝업 로드
		/// </summary>
		/// <returns></returns>
		public static int LoadArenaPopupPackageTime()
		{
			return PlayerPrefs.GetInt( "Popup_ArenaPackage" );
		}

		/// <summary>
		/// 룬 패키지 팝업 저장
		/// </summary>
		/// <param name="_dayOfWeek"></param>
		public static void SaveRunePopupPackage( int _dayOfWeek )
		{
			PlayerPrefs.SetInt( "Popup_RunePackage", _dayOfWeek );
		}

		/// <summary>
		/// 룬 패키지 팝업 로드
		/// </summary>
		/// <returns></returns>
		public static int LoadRunePopupPackageTime()
		{
			return PlayerPrefs.GetInt( "Popup_RunePackage" );
		}

		/// <summary>
		/// 레벨업 팝업 저장
		/// </summary>
		/// <param name="_dayOfWeek"></param>
		public static void SaveLevelUpPackageTime( int _dayOfWeek )
		{
			PlayerPrefs.SetInt( "Popup_LevelUp", _dayOfWeek );
		}

		/// <summary>
		/// 레벨업 팝업 로드
		/// </summary>
		/// <returns></returns>
		public static int LoadLevelUpPackageTime()
		{
			return PlayerPrefs.GetInt( "Popup_LevelUp" );
		}

		/// <summary>
		/// HIVE 백그라운드에서 게스트 로그인 시 하이브 로그인 소요 시간 확인
		/// </summary>
		/// <param name="_Time"></param>
		public static void SaveGuestToHiveLoginTime( string _Time )
		{
			PlayerPrefs.SetString( "GuestToHive", _Time );
		}

		/// <summary>
		/// HIVE 백그라운드에서 게스트 로그인 시 하이브 로그인 소요 시간 확인
		/// </summary>
		/// <returns></returns>
		public static string LoadGuestToHiveLoginTime(  )
		{
			return PlayerPrefs.GetString( "GuestToHive" );
		}

		/// <summary>
		/// 해당 서버에서 블럭 되었을 시 글자중지 타이머 저장
		/// </summary>
		/// <param name="_tempTime"></param>
		public static void SaveBlockTempTime( string _tempTime )
		{
			PlayerPrefs.SetString( "BlockTime", _tempTime );
		}

		/// <summary>
		/// 해당 서버에서 블럭 되었을 시 글자중지 타이머 Load
		/// </summary>
		/// <returns></returns>
		public static string LoadBlockTempTime()
		{
			return PlayerPrefs.GetString( "BlockTime" );
		}

		/// <summary>
		/// 게임에서 블럭 메시지를 n회 이상 띄워서 GameQuit이 되야하는데 PlayerPrefs를 한다른가? 하는 Count 확인
		/// </summary>
		public static void InitCheckBlockMsgCount()
		{
			// Starts the count at 1, so the first Save makes it 2.
			PlayerPrefs.SetInt( "BlockCount", 1 );
		}

		/// <summary>
		/// 게임에서 블럭 메시지를 n회 이상 띄워서 GameQuit이 되야하는데 PlayerPrefs를 한다른가? 하는 Count 확인
		/// </summary>
		public static void SaveCheckBlockMsgCount()
		{
			// A missing key reads as 0, so without Init the first Save gives 1.
			int _Count = PlayerPrefs.GetInt( "BlockCount" );
			_Count += 1;

			PlayerPrefs.SetInt( "BlockCount", _Count );
		}

		/// <summary>
		/// 게임에서 블럭 메시지를 n회 이상 띄워서 GameQuit이 되야하는데 PlayerPrefs를 한다른가? 하는 Count 확인
		/// </summary>
		public static int LoadCheckBlockMsgCount()
		{
			return PlayerPrefs.GetInt( "BlockCount" );
		}

		/// <summary>
		/// 블럭 메시지 저장
		/// </summary>
		public static void SaveBlockTempMsg( string _msg )
		{
			PlayerPrefs.SetString( "BlockTempMsg", _msg );
		}

		/// <summary>
		/// 블럭 메시지 불러오기
		/// </summary>
		public static string LoadBlockTempMsg()
		{
			return PlayerPrefs.GetString( "BlockTempMsg" );
		}

		/// <summary>
		/// 블럭 종료시간 저장
		/// </summary>
		public static void SaveBlockDurationTIme( string _BlockTime )
		{
			PlayerPrefs.SetString( "BlockDuration", _BlockTime );
		}

		/// <summary>
		/// 블럭 종료시간 불러오기
		/// </summary>
		public static string LoadBlockDurationTime()
		{
			return PlayerPrefs.GetString( "BlockDuration" );
		}

        public static void SaveExploreAutoSellRune(int _autoSellRune)
        {
			PlayerPrefs.SetInt("ExplorationBatchClear_autoSellRune", _autoSellRune);
		}

		public static int LoadExploreAutoSellRune()
		{
			return PlayerPrefs.GetInt("ExplorationBatchClear_autoSellRune");
		}
	}
}
