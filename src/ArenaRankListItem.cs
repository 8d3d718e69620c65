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

	/// <summary>
	/// 순위 한 줄: 등수, 대표 영웅, 계급, 레벨과 이름(길드), 점수.
	/// </summary>
	public void Init(ArenaRankingListData _data)
	{
		_curData = _data;
		if (null == _data)
			return;

		if (null != rankOrderUI)
			rankOrderUI.SetRank(_data.rank);
		if (null != actorIconUI)
			actorIconUI.LoadActorIcon(_data.profileActorID, false);
		if (null != arenaGradeUI)
			arenaGradeUI.SetGrade(_data.grade, _data.score);
		if (null != userInfoText)
			userInfoText.text = string.IsNullOrEmpty(_data.guildName)
				? string.Format("Lv.{0} {1}", _data.level, _data.nickName)
				: string.Format("Lv.{0} {1} [{2}]", _data.level, _data.nickName, _data.guildName);
		if (null != gradeText)
			gradeText.text = ArenaGradeUI.GetGradeName(_data.grade);
		if (null != arenaScore)
			arenaScore.text = _data.score.ToString();
	}
}
