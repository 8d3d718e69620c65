using UnityEngine;

namespace DataStorage
{
	/// <summary>
	/// Static store for push options; each Save writes one PlayerPrefs key and mirrors it in a
	/// static field, and each Load refreshes that field from the key, so the field only reflects
	/// disk after a Load or Save.
	/// </summary>
	public static class Option_Push
	{
		public const bool Default_AllPushAlram = false;					// 전체 알림 상태 값
		public const bool Default_NoticeAlarm = false;					// 공지 알림 상태 값
		public const bool Default_PVPDefenseAlarm = true;				// PVP 방어 성공 알림 상태 값
		public const bool Default_PushOptionTimer = false;				// 알림 시간 구간 적용
		public const bool Default_ExploreFinishAlram = true;			// 탐색 완료 알림 상태 값
		public const bool Default_ActorFreeRecallAlram = true;			// 영웅집 재소환 가능 알림
		public const bool Default_ActorOfFriendDungeonAlarm = true;		// 친구 영웅 던전 내 나의 영웅 사망 알림 상태 값
		public static readonly System.TimeSpan Default_StartTime = new System.TimeSpan(22, 0, 0);
		public static readonly System.TimeSpan Default_EndTime = new System.TimeSpan(7, 0, 0);
		
		public static bool isAllPushAlram = false;						// 전체 알림 상태 값
		public static bool isPVPDefenseAlarm = true;					// PVP 방어 성공 알림 상태 값
		public static bool isPushOptionTimer = false;					// 알림 시간 구간 적용
		public static bool isExploreFinishAlram = true;					// 탐색 완료 알림 상태 값
		public static bool isActorFreeRecallAlram = true;				// 영웅집 재소환 가능 알림
		public static bool isActorOfFriendDungeonAlarm = true;			// 친구 영웅 던전 내 나의 영웅 사망 알림 상태 값
		public static bool isNoticeAlram = false;						// 공지 알림 상태 값
		/// <summary>
		/// Start and end of the quiet window; with the defaults the window runs 22:00 to 07:00 and
		/// so crosses midnight, meaning start can be later than end.
		/// </summary>
		public static System.TimeSpan TSStartTime = Default_StartTime;	// 푸쉬 시작 시간
		public static System.TimeSpan TSEndTime = Default_EndTime;		// 푸쉬 종료 시간

		/// <summary>
		/// Rewrites only the seven on/off flags; the stored start and end times and per-push timers
		/// keep their values.
		/// </summary>
		public static void Reset()
		{
			SaveAllPushAlram( Default_AllPushAlram );
			SavePushOptionTimer( Default_PushOptionTimer );
			SavePVPDefenseAlarm( Default_PVPDefenseAlarm );
			SaveNoticeAlarm( Default_NoticeAlarm );
			SaveExploreFinshAlram( Default_ExploreFinishAlram );
			SaveActorFreeRecallAlram( Default_ActorFreeRecallAlram );
			SaveActorOfFriendDungeonAlarm( Default_ActorOfFriendDungeonAlarm );
		}

		/// <summary>
		/// 전체 알림 상태 값 로드
		/// </summary>
		private static bool InitAllPushAlram()
		{
			int _is_on = 0;
			isAllPushAlram = (PlayerPrefs.GetInt( "option_push_all_alram", _is_on ) > 0);
			return isAllPushAlram;
		}

		/// <summary>
		/// 전체 알림 상태 값 저장
		/// </summary>
		/// <param name="_is_on"></param>
		public static void SaveAllPushAlram( bool _is_on )
		{
			PlayerPrefs.SetInt( "option_push_all_alram", (_is_on ? 1 : 0) );
			isAllPushAlram = _is_on;
		}

		/// <summary>
		/// 전체 알림 상태 값 로드
		/// </summary>
		public static bool LoadAllPushAlram()
		{
			int _is_on = (Default_AllPushAlram ? 1 : 0);
			isAllPushAlram = (PlayerPrefs.GetInt( "option_push_all_alram", _is_on ) > 0);
			return isAllPushAlram;
		}

		/// <summary>
		/// 이벤트 푸쉬 상태 값 로드 (전체 알림을 따름: 1 보냄, 0 보내지 않음)
		/// </summary>
		public static int LoadEventPush()
		{
			return ( LoadAllPushAlram() ? 1 : 0 );
		}

		/// <summary>
		/// PVP 방어 성공 알림 상태 값 저장
		/// </summary>
		/// <param name="_is_on"></param>
		public static void SavePVPDefenseAlarm( bool _is_on )
		{
			PlayerPrefs.SetInt( "option_push_pvp_defense_alram", ( _is_on ? 1 : 0 ) );
			isPVPDefenseAlarm = _is_on;
		}

		/// <summary>
		/// PVP 방어 성공 알림 상태 값 로드
		/// </summary>
		/// <returns></returns>
		public static bool LoadPVPDefenseAlarm()
		{
			int _is_on = ( Default_PVPDefenseAlarm ? 1 : 0 );
			isPVPDefenseAlarm = ( PlayerPrefs.GetInt( "option_push_pvp_defense_alram", _is_on ) > 0 );
			return isPVPDefenseAlarm;
		}

		/// <summary>
		/// 공지 알림 상태 값 저장
		/// </summary>
		/// <param name="_is_on"></param>
		public static void SaveNoticeAlarm( bool _is_on )
		{
			PlayerPrefs.SetInt( "option_push_notice_alram", ( _is_on ? 1 : 0 ) );
			isNoticeAlram = _is_on;
		}

		/// <summary>
		/// 공지 알림 상태 값 로드
		/// </summary>
		/// <returns></returns>
		public static bool LoadNoticeAlarm()
		{
			int _is_on = ( Default_NoticeAlarm ? 1 : 0 );
			isNoticeAlram = ( PlayerPrefs.GetInt( "option_push_notice_alram", _is_on ) > 0 );
			return isNoticeAlram;
		}

		/// <summary>
		/// 알림 시간 구간 적용 상태값 저장
		/// </summary>
		/// <param name="_is_on"></param>
		public static void SavePushOptionTimer( bool _is_on )
		{
			PlayerPrefs.SetInt( "option_push_timer", ( _is_on ? 1 : 0 ) );
			isPushOptionTimer = _is_on;
		}

		public static bool LoadPushOptionTimer()
		{
			// Unlike the other loads, no default is passed, so a missing key reads as 0 and the
			// timer option comes back off.
			isPushOptionTimer = ( PlayerPrefs.GetInt( "option_push_timer" ) > 0 );
			return isPushOptionTimer;
		}

		/// <summary>
		/// 탐색 완료 알림 상태 값 저장
		/// </summary>
		/// <param name="_is_on"></param>
		public static void SaveExploreFinshAlram( bool _is_on )
		{
			PlayerPrefs.SetInt( "option_push_explore_finish", ( _is_on ? 1 : 0 ) );
			isExploreFinishAlram = _is_on;
		}


		/// <summary>
		/// 탐색 완료 알림 상태 값 로드
		/// </summary>
		/// <returns></returns>
		public static bool LoadExploreFinshAlram()
		{
			int _is_on = ( Default_ExploreFinishAlram ? 1 : 0 );
			isExploreFinishAlram = ( PlayerPrefs.GetInt( "option_push_explore_finish", _is_on ) > 0 );
			return isExploreFinishAlram;
		}


		/// <summary>
		/// 영웅집 재소환 가능 알림 상태 값 저장
		/// </summary>
		/// <param name="_is_on"></param>
		public static void SaveActorFreeRecallAlram( bool _is_on )
		{
			PlayerPrefs.SetInt( "option_push_actor_free_recall_alarm", ( _is_on ? 1 : 0 ) );
			isActorFreeRecallAlram = _is_on;
		}

		/// <summary>
		/// 영웅집 재소환 가능 알림 상태 값 로드
		/// </summary>
		/// <returns></returns>
		public static bool LoadActorFreeRecallAlram()
		{
			int _is_on = ( Default_ActorFreeRecallAlram ? 1 : 0 );
			isActorFreeRecallAlram = ( PlayerPrefs.GetInt( "option_push_actor_free_recall_alarm", _is_on ) > 0 );
			return isActorFreeRecallAlram;
		}

		/// <summary>
		/// 친구 영웅 던전 입장 시 나의 영웅 사망 알림 상태 값 저장
		/// </summary>
		/// <param name="_is_on"></param>
		public static void SaveActorOfFriendDungeonAlarm( bool _is_on )
		{
			PlayerPrefs.SetInt( "option_push_friend_dungeon_alarm", ( _is_on ? 1 : 0 ) );
			isActorOfFriendDungeonAlarm = _is_on;
		}

		/// <summary>
		/// 영웅집 친구 영웅 던전 입장 시 나의 영웅 사망 알림 상태 값 로드
		/// </summary>
		/// <returns></returns>
		public static bool LoadActorOfFriendDungeonAlarm()
		{
			int _is_on = ( Default_ActorOfFriendDungeonAlarm ? 1 : 0 );
			isActorOfFriendDungeonAlarm = ( PlayerPrefs.GetInt( "option_push_friend_dungeon_alarm", _is_on ) > 0 );
			return isActorOfFriendDungeonAlarm;
		}

		/// <summary>
		/// 시작 시간 저장
		/// </summary>
		/// <param name="_timeSpan"></param>
		public static void SaveStartTimeAlarm( System.TimeSpan _timeSpan )
		{
			// TimeSpan.ToString gives the "c" form, e.g. 22:00:00, which TimeSpan.Parse on load
			// reads back into the same value.
			PlayerPrefs.SetString( "option_push_strat_time_alarm", _timeSpan.ToString() );
			TSStartTime = _timeSpan;
		}

		/// <summary>
		/// 시작 시간 Load
		/// </summary>
		/// <returns></returns>
		public static System.TimeSpan LoadStartTimeSpan()
		{
			string _defValue = Default_StartTime.ToString();
			string _timeSpan = PlayerPrefs.GetString( "option_push_strat_time_alarm", _defValue );
			
			// A stored empty string leaves TSStartTime as it was instead of parsing; a malformed
			// non-empty string makes Parse throw.
			if( !string.IsNullOrEmpty( _timeSpan ) )
			{
				TSStartTime = System.TimeSpan.Parse( _timeSpan );
			}
			return TSStartTime;
		}

		/// <summary>
		/// 종료 시간 저장
		/// </summary>
		/// <param name="_timeSpan"></param>
		public static void SaveEndTimeAlarm( System.TimeSpan _timeSpan )
		{
			PlayerPrefs.SetString( "option_push_end_time_alarm", _timeSpan.ToString() );
			TSEndTime = _timeSpan;
		}

		/// <summary>
		/// 종료 시간 Load
		/// </summary>
		/// <returns></returns>
		public static System.TimeSpan LoadEndTimeSpan()
		{
			string _defValue = Default_EndTime.ToString();
			string _endtimeSpan = PlayerPrefs.GetString( "option_push_end_time_alarm", _defValue );

			if( !string.IsNullOrEmpty( _endtimeSpan ) )
			{
				TSEndTime = System.TimeSpan.Parse( _endtimeSpan );
			}
			return TSEndTime;
		}

		/// <summary>
		/// 시간을 푸쉬 시간 포맷으로 변환
		/// </summary>
		/// <param name="_szTime"></param>
		/// <returns></returns>
		public static System.TimeSpan ConvertStringTimer( string _szTime )
		{
			try
			{
				string[] _time = _szTime.Split( ':' );

				int _hour = int.Parse( _time[0] );
				int _min = int.Parse( _time[1] );
				int _sec = int.Parse( _time[2] );

				System.TimeSpan _ts = new System.TimeSpan( _hour, _min, _sec );

				return _ts;
			}
			catch( System.Exception _msg )
			{
				Debug.Log( _msg.ToString() );
			}

			return new System.TimeSpan( 0 );
		}

		/// <summary>
		/// 설정 된 옵션 푸쉬 시작 시간 초기화
		/// </summary>
		public static void SetTimerPushLoad()
		{
			// Unregisters timer pushes only when the quiet-window option is stored as on;
			// otherwise nothing is touched.
			if( LoadPushOptionTimer() )
			{
				// Covers push types 10001 to 10005; the upper bound is exclusive.
				for( int _type = 10001; _type < 10006; _type++ )
				{
					HiveSDKMgr.Instance.TimerPushUnRegister( DefinePush.GetPushID( (PushType)_type ) );
				}
			}
		}

		/// <summary>
		/// 등록된 알림 모두 해제
		/// </summary>
		public static void AllUnLoadPushAlarm()
		{
			for( int _type = 10001; _type < 10006; _type++ )
			{
				HiveSDKMgr.Instance.ClearPushUnRegister( DefinePush.GetPushID( (PushType)_type ) );
			}
		}

		/// <summary>
		/// 등록된 알림 해제
		/// </summary>
		/// <param name="_push_id"></param>
		public static void UnRegisterPush( int _push_id )
		{
			// Per-push timers are keyed by the bare push id as text, so any other PlayerPrefs key
			// spelled as that number shares the slot.
			PlayerPrefs.DeleteKey( _push_id.ToString() );
		}

		/// <summary>
		/// 설정한 시간 저장
		/// </summary>
		/// <param name="_push_id"></param>
		/// <param name="_timer"></param>
		public static void SavePushTimer( int _push_id, int _timer )
		{
			PlayerPrefs.SetInt( _push_id.ToString(), _timer );
		}

		/// <summary>
		/// 설정한 시간 불러오기
		/// </summary>
		/// <param name="_push_id"></param>
		/// <returns></returns>
		public static int LoadPushTimer( int _push_id )
		{
			// Returns 0 when no timer was saved for this id.
			return PlayerPrefs.GetInt( _push_id.ToString() );
		}
	}
}
