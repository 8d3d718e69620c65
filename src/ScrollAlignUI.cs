using UnityEngine;

/// <summary>
/// 캐릭터 카드 목록의 정렬 UI : 드롭다운에서 고른 기준으로 목록을 정렬해 스크롤에 다시 채운다
/// </summary>
public class ScrollAlignUI : MonoBehaviour
{
	public DropDownMenuUI					dropdownMenu;			// 정렬 드롭다운 메뉴
	public ScrollContent<ActorCardSlotUI>	actorScrollContent;

	private ActorDataList					_actorDataList;

	public void Init()
	{
		if (null != dropdownMenu)
		{
			dropdownMenu.eventClickBtn -= OnClickAlign;
			dropdownMenu.eventClickBtn += OnClickAlign;
		}
	}

	public void SetActorDataList(ActorDataList _actor_data_list)
	{
		_actorDataList = _actor_data_list;

		if (null != actorScrollContent && null != _actorDataList)
		{
			actorScrollContent.TryListUpdate(_actorDataList.Count);
		}
	}

	// 정렬이 바뀌면 목록이 다시 정렬되고 핸들러(NotifyChangedActorDataList)가 스크롤을 갱신한다
	private void OnClickAlign(int _index)
	{
		if (null != _actorDataList)
		{
			switch ((CombatPrepareAlignType)_index)
			{
			case CombatPrepareAlignType.Level:	_actorDataList.curAlignType = ActorDataAlignType.Level;		break;
			case CombatPrepareAlignType.Combat:	_actorDataList.curAlignType = ActorDataAlignType.Combat;	break;
			case CombatPrepareAlignType.Grade:	_actorDataList.curAlignType = ActorDataAlignType.Grade;		break;
			}
		}
	}

	private void OnDestroy()
	{
		if (null != dropdownMenu)
		{
			dropdownMenu.eventClickBtn -= OnClickAlign;
		}
	}
}
