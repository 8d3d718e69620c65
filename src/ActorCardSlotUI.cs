using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 캐릭터 카드 슬롯 UI
///
/// - ActorSlot을 상속받아 카드 목록에서 쓰는 표시를 더한다
/// - 선택, 체크, 교체 아이콘, 편성/잠금/탐사 표시, 전투력 표시
/// </summary>
public class ActorCardSlotUI : ActorSlot
{
	public GameObject	cardUI;						///< 카드 본체 (이미지, 등급, 레벨 ...)
	public GameObject	selectImage;				///< 선택 이미지
	public GameObject	checkImage;					///< 체크 이미지
	public GameObject	changeIconImage;			///< 교체 아이콘
	public GameObject	teamImage;					///< 전투팀 편성 표시
	public GameObject	lockImage;					///< 잠금 표시
	public GameObject	exploreImage;				///< 탐사팀 편성 표시
	public Text			combatPowerText;			///< 전투력 텍스트

	public void SetCardUI(bool _active)
	{
		SetActive(cardUI, _active);
	}

	public void SetSelectImage(bool _active)
	{
		SetActive(selectImage, _active);
	}

	public void SetCheck(bool _active)
	{
		SetActive(checkImage, _active);
	}

	public void SetChangeIconImage(bool _active)
	{
		SetActive(changeIconImage, _active);
	}

	public void SetTeam(bool _team)
	{
		SetActive(teamImage, _team);
	}

	/// <summary>
	/// 캐릭터의 상태 표시 (편성, 잠금, 탐사)
	/// </summary>
	public void SetMark(ActorData _actor_data)
	{
		if (null != _actor_data)
		{
			SetTeam(_actor_data.isBattleTeamMember);
			SetActive(lockImage, _actor_data.IsLockActor);
			SetActive(exploreImage, _actor_data.isExploreTeamMember);
		}
		else
		{
			SetTeamAllActive(false);
		}
	}

	/// <summary>
	/// 상태 표시를 모두 켜거나 끈다
	/// </summary>
	public void SetTeamAllActive(bool _active)
	{
		SetTeam(_active);
		SetActive(lockImage, _active);
		SetActive(exploreImage, _active);
	}

	public void SetCombatPowerViewImage(int _combat_power, bool _on)
	{
		if (null != combatPowerText)
		{
			if (_on)
			{
				combatPowerText.text = _combat_power.ToString();
			}
			SetActive(combatPowerText.gameObject, _on);
		}
	}

	public override void Clear()
	{
		base.Clear();

		SetSelectImage(false);
		SetCheck(false);
		SetChangeIconImage(false);
		SetTeamAllActive(false);
		SetCombatPowerViewImage(0, false);
	}
}
