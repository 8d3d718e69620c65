using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 투기장 랭킹 리스트에 출력하기 위한 개별 UI 아이템
/// 리스트에 출력하는 UI 구조에 따라 표시하는 아이템을 정의
/// </summary>
public class ArenaRankListItem : MonoBehaviour
{
	public ArenaRankOrderUI rankOrderUI;						// 등수 표시 UI
	public UIAssetIcon actorIconUI;								// 캐릭터 아이콘 표시 UI
	public ArenaGradeUI arenaGradeUI;							// 투기장 계급 표시 UI
	public Text userInfoText;									// 유저 정보 표시 UI
	public Text gradeText;										// 투기장 계급 표시 UI
	public Text arenaScore;										// 투기장 점수 표시 UI
	/// <summary>
	/// Holds the data this row currently displays.
	/// </summary>
	ArenaRankingListData _curData;								// 현재 표시하는 데이터를 참조하기 위한 멤버
}
