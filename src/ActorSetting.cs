/// <summary>
/// 전투팀 구성에 관련된 설정 값.
/// </summary>
public enum ActorSetting
{
	/// <summary>
	/// 한번에 전장에 설 수 있는 팀원의 수. 이후 슬롯은 교체 대기 인원이다.
	/// </summary>
	TEAM_VALID_ACTOR_MAX_COUNT = 5,
}
