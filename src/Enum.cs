// 캐릭터/몬스터 용 애니메이션 이벤트 리스트
public enum ANIMEVENT_TYPE
{
	EFFECT,				// 이펙트 처리
	SOUND,				// 사운드 처리
	HIT,				// 히트 처리
	TELEPORT_HIT,		// 순간이동 히트 처리
	PROJECTILE,			// 투사체 처리
	ALPHA,				// 알파 조절
	CAMERA_MOVE,		// 카메라 이동
	CAMERA_ZOOM,		// 카메라 줌
	CAMERA_SHAKE,		// 카메라 쉐이크
	CAMERA_DARKCHANGE,	// 카메라 어둡게 변경
	CAMERA_COLORCHANGE,	// 카메라 색상변경
	GAME_SPEED,			// 게임 스피드 조절(슬로우)
	BG_EFFECT,			// 배경 이펙트 처리
}
// 애니 이벤트 최대 갯수
public enum ANIM_EVENT_COUNT
{
	/// <summary>
	/// Values start at 0, so MAX is BG_EFFECT + 1 = 13. A new event type added after BG_EFFECT must
	/// replace it here.
	/// </summary>
	MAX = (int)ANIMEVENT_TYPE.BG_EFFECT + 1,
}


public enum ANIM_STATE
{
	IDLE,
	NORMAL_IDLE,
	RUN,
	ATTACK,
	STRUCK,
	STUN,
	VICTORY,
	DEATH,
	SKILL_1,
	SKILL_2,
	SKILL_3,
	SPAWN,
	END,
}
