/*
 * Shows the hero and equipment acquisition rate groups one at a time, switched by a toggle group.
 * On open it subscribes to the static toggle click event, fills both groups' icon images from
 * their sprite lists and then selects the hero toggle; on close it unsubscribes. m_eCurToggleType
 * is shared state that decides which set SetItemImage writes to, so each icon method must set it
 * before calling SetItemImage.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Pairs a sprite source with the image slots it fills; being serializable lets both be set in the
/// inspector.
/// </summary>
[System.Serializable]
public class ProbablityItemSprite
{
	public SpriteList m_ItemSpriteList;						// 아이템 이미지 리소스
	public List<Image> m_listItemImg;						// 아이템 이미지 UI
}

public class SubWindow_Probablity : SubWindow
{
	public ToggleGroupUI m_ToggleGroupUI = null;

	public GameObject m_ActorProbablityGroup = null;			// 영웅 획득 확률 그룹
	public GameObject m_AccessoryProbabilityGroup = null;		// 장비 획득 확률 그룹

	/// <summary>
	/// Chooses which sprite set SetItemImage writes to; after opening it holds the last set whose
	/// icons were filled.
	/// </summary>
	eProbablityToggleType m_eCurToggleType = eProbablityToggleType.PBT_ACTOR;	// 현재 획득 확률 인포 타입

	public ProbablityItemSprite m_ActorProbablityImg = null;					// 영웅 획득 확률 UI 이미지
	public ProbablityItemSprite m_AccessoryProbablityImg = null;				// 장비 획득 확률 UI 이미지

	protected override SubWindowType GetWindowType()
	{
		return SubWindowType.probablity;
	}

	protected override void InitWindow()
	{
		
	}

	protected override IEnumerator OnProcess_Open()
	{
		ToggleGroupUI.eventClickToggle += OnChangedToggleEvent;

		// 아이템 이미지 갱신
		SetActorItemImg();
		SetAccessoryItemImg();

		// 토글 이벤트 강제 호출
		SetToggleInit();

		yield return null; 
	}

	protected override IEnumerator OnProcess_Close()
	{
		ToggleGroupUI.eventClickToggle -= OnChangedToggleEvent;

		yield return null;
	}

	/// <summary>
	/// 토글 기능 인덱스 고정
	/// </summary>
	void SetToggleInit()
	{
		// 토글 설정
		if (m_ToggleGroupUI == null) return;

		// The hero toggle becomes both the default and the current one, so each open starts on the
		// hero group.
		m_ToggleGroupUI.SetDefaultToggleIndex((int)eProbablityToggleType.PBT_ACTOR);
		m_ToggleGroupUI.SetToggleOn((int)eProbablityToggleType.PBT_ACTOR);
	}

	//-------------------------------------------------------------------------------------------------------
	// Toggle Event.
	//-------------------------------------------------------------------------------------------------------
	void OnChangedToggleEvent(int _prev_index, int _cur_index, ToggleGroupUI _groupUI)
	{
		// Clicks from other toggle groups also arrive through the static event and are ignored
		// here, as is a click on the toggle that is already on.
		if (_groupUI != m_ToggleGroupUI)
			return;

		if (_prev_index == _cur_index)
			return;

		if (_cur_index == _prev_index)
			return;

		// The toggle index is read as the info type, so the toggle order must follow the enum
		// values.
		OnActiveInfo((eProbablityToggleType)_cur_index);
	}

	/// <summary>
	/// 해당 토글 타입의 Window 활성화
	/// </summary>
	/// <param name="toggleType">토글 타입</param>
	void OnActiveInfo(eProbablityToggleType toggleType)
	{
		if (m_ActorProbablityGroup != null)
			m_ActorProbablityGroup.SetActive(toggleType == eProbablityToggleType.PBT_ACTOR);

		if (m_AccessoryProbabilityGroup != null)
			m_AccessoryProbabilityGroup.SetActive(toggleType == eProbablityToggleType.PBT_ACCESSORY);
	}

	//---------------------------------------------------------------------------------------------
	// 영웅 획득 확률 아이콘 갱신
	//---------------------------------------------------------------------------------------------
	void SetActorItemImg()
	{
		if (m_ActorProbablityImg == null)
			return;

		// A missing sprite list or an empty set of image slots skips this set without changing
		// m_eCurToggleType.
		if (null == m_ActorProbablityImg.m_ItemSpriteList
			|| null == m_ActorProbablityImg.m_listItemImg
			|| 0 >= m_ActorProbablityImg.m_listItemImg.Count)
			return;

		m_eCurToggleType = eProbablityToggleType.PBT_ACTOR;

		// Arguments are image slot, then sprite index: slot 1 takes sprite 7, and every other slot
		// here takes the sprite of its own number.
		SetItemImage(0, 0);
		SetItemImage(1, 7);
		SetItemImage(2, 2);
		SetItemImage(3, 3);
		SetItemImage(4, 4);
		SetItemImage(5, 5);
	}

	//---------------------------------------------------------------------------------------------
	// 장비 획득 확률 아이콘 갱신
	//---------------------------------------------------------------------------------------------
	void SetAccessoryItemImg()
	{
		if (m_AccessoryProbablityImg == null)
			return;

		if (null == m_AccessoryProbablityImg.m_ItemSpriteList
			|| null == m_AccessoryProbablityImg.m_listItemImg
			|| 0 >= m_AccessoryProbablityImg.m_listItemImg.Count)
			return;

		m_eCurToggleType = eProbablityToggleType.PBT_ACCESSORY;

		SetItemImage(0, 8);
	}

	// 장비, 영웅 별 아이템 이미지 갱신
	void SetItemImage(int imageIndex, int spriteIndex)
	{
		// Slots past the end of the list or left empty are skipped, so a set may have fewer images
		// than there are calls.
		if (m_eCurToggleType == eProbablityToggleType.PBT_ACTOR)
		{
			if (m_ActorProbablityImg.m_listItemImg.Count <= imageIndex)
				return;

			if (m_ActorProbablityImg.m_listItemImg[imageIndex] == null)
				return;

			m_ActorProbablityImg.m_listItemImg[imageIndex].sprite = m_ActorProbablityImg.m_ItemSpriteList.GetSprite(spriteIndex);
		}
		else if (m_eCurToggleType == eProbablityToggleType.PBT_ACCESSORY)
		{
			if (m_AccessoryProbablityImg.m_listItemImg.Count <= imageIndex)
				return;

			if (m_AccessoryProbablityImg.m_listItemImg[imageIndex] == null)
				return;

			m_AccessoryProbablityImg.m_listItemImg[imageIndex].sprite = m_AccessoryProbablityImg.m_ItemSpriteList.GetSprite(spriteIndex);
		}
	}
}
