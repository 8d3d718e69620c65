using UnityEngine;
using UnityEngine.UI;
using GDS_ClientDefine;

/// <summary>
/// 투기장에서 리스트에 배치되는 항목 별 출력 UI
/// </summary>
public class ArenaRecordListItem : MonoBehaviour
{
	public Button revengeBtn;					// 리벤지 버튼
	public BattleResultUI battleResultUI;		// 전투 결과 처리
	public UIAssetIcon actorIconUI;				// 캐릭터 아이콘
	public ArenaGradeUI arenaGradeUI;			// 계급 정보 UI
	public Text userInfoText;					// 유저 정보 UI
	public Text arenaScore;						// 투기장 점수 UI
	public Text gradeText;						// 계급 정보 UI

	GDE_MapType _contentType;					// 컨텐츠 타입 정보
	ulong _recordSerialID;						// 기록 일련번호
	ulong _enemyAccountID;						// 적 계정 번호
	/// <summary>
	/// -1 means no row index has been assigned yet.
	/// </summary>
	int _recordIndex = -1;						// 리스트에서 인덱스 정보
}
