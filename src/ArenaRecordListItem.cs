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

	/// <summary>
	/// 기록 한 줄: 방어 결과, 상대, 계급, 점수. 아직 복수하지 않은 기록만 복수 버튼이 눌린다.
	/// </summary>
	public void Init(ArenaRecordListData _data)
	{
		if (null == _data)
			return;

		_contentType = _data.contentType;
		_recordSerialID = _data.recordSerialID;
		_enemyAccountID = _data.enemyAccountID;
		_recordIndex = _data.recordIndex;

		if (null != battleResultUI)
			battleResultUI.Init(_data.defenseResult);
		if (null != actorIconUI)
			actorIconUI.LoadActorIcon(_data.enemyProfileActorID, false);
		if (null != arenaGradeUI)
			arenaGradeUI.SetGrade(_data.enemyGrade, _data.enemyScore);
		if (null != userInfoText)
			userInfoText.text = string.Format("Lv.{0} {1}", _data.enemyLevel, _data.enemyNickName);
		if (null != gradeText)
			gradeText.text = ArenaGradeUI.GetGradeName(_data.enemyGrade);
		if (null != arenaScore)
			arenaScore.text = _data.enemyScore.ToString();
		if (null != revengeBtn)
			revengeBtn.interactable = _data.IsValidRevenge();
	}

	/// <summary>
	/// 복수: 그 기록의 상대 팀을 묻는다 (응답은 아레나 창이 복수 준비로 받는다).
	/// </summary>
	public void OnClickRevenge()
	{
		if (0 != _recordSerialID)
			ArenaDataMgr.Instance.TryMatchInfo(_contentType, ProtoDefine.GameProtocol.PVPMatchType.Record, _recordSerialID);
	}
}
