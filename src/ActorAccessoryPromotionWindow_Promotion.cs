using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// 액터 유물 승급 관련
/// </summary>
public partial class ActorAccessoryPromotionWindow_Promotion : MonoBehaviour {

	/// <summary>
	/// 승급 시킬 유물 슬롯
	/// </summary>
	public AccessorySetUI	PromotionCardSlotUi;

	/// <summary>
	/// 승급 시킬 유물 정보
	/// </summary>
	private AccessoryData _promoteaccessoryData = null;

	/// <summary>
	/// 승급 시킬 유물 슬롯에 등록된 유물이 없을 때 보여주는 이미지
	/// </summary>
	public GameObject	emptyslot;

	/// <summary>
	/// 승급 재료 등록된 유물 슬롯
	/// </summary>
	public AccessoryCardSlotUI	selecttmmatrial;

	/// <summary>
	/// 승급할 때 사용될 유물 재료 슬롯
	/// </summary>
	public AccessoryData		useMetrialData;

	public AccessorySetUI		accessorySetUi;

	/// <summary>
	/// 유물 승급에 필요한 골드를 얼마나 소비하는지 이미지
	/// </summary>
	public LocalizeString	GoldLocalizeString;

	public Animator			SuccessAnimator;

	/// <summary>
	/// 이전에 승급 시켰던 유물의 정보
	/// </summary>
	private AccessoryData _previouspromoteaccessoryData = null;

	/// <summary>
	/// 유물 승급에 필요한 금액 수치
	/// </summary>
	private int	_nPirce = 0;

	public ActorAccessoryPromotionWindow_SelectList	SelectcardList;

	public GameObject	GobliendImage;

	public Button		enchantButton;

	public GameObject	ableGroup;
	public GameObject	disableGroup;


	/// <summary>
	/// 유물 승급 초기화에 필요한 내용들을 모두 수행
	/// </summary>
	public void	Init()
	{
		// Clears the target and resets the shown gold to zero before the events are subscribed and
		// the empty material is applied, so no earlier price survives into a new session.
		Clear();
		InitPromotionData();
	}

	/// <summary>
	/// 유물 승급 이미지를 보여줌.
	/// </summary>
	/// <param name="_accessoryData">데이터가 null이면 보여주지 않음.</param>
	private void PlayLoadAccessoryPromote(AccessoryData _accessoryData)
	{
		// 승급 이미지 체크..
		if( _accessoryData != null && null != SuccessAnimator )
		{
			// Enable before SetTrigger, since a disabled Animator does not play the triggered
			// state.
			SuccessAnimator.enabled = true;
			SuccessAnimator.SetTrigger("PlayAni");
		}
	}

	/// <summary>
	/// 유물 승급 이미지 및 애니메이션 종료(성공/실패)
	/// </summary>
	/// <param name="isOK">true - 성공, false - 실패</param>
	private void StopLoadAccessoryPromote(bool isOK)
	{
		if(null != SuccessAnimator)
		{
			// Inverted: a success turns the animator off, a failure leaves it running.
			SuccessAnimator.enabled = !isOK;
		}
	}


	/// <summary>
	/// 유물 승급 윈도우 액션 이벤트 등록
	/// </summary>
	private void OnAddActionEvent()
	{
		// Starts with the blind image hidden so input is not blocked until a promotion update
		// arrives.
		OnChangeBliendActive( false );

		// 유물 승급 실패/성공 이벤트 (OK & Query)
		AccPromotionBehaviour.eventPromoteAccessoryExit		+= StopLoadAccessoryPromote;

		// 유물 승급 윈도우 이벤트
		AccPromotionBehaviour.eventPromoteAccessoryUpdate	+= OnChangeBliendActive;
		// Both the promotion behaviour and the data manager drive the same blind toggle, so either
		// source can show or hide it.
		AccessoryDataMgr.eventOnChangeBliend				+= OnChangeBliendActive;
		AccessoryDataMgr.eventPromoteAccessory				+= PlayLoadAccessoryPromote;

		// UI 터치 이벤트.
		TouchSlotUI.eventClick								+= OnClickTouchSlot;
	}



	/// <summary>
	/// 유물 승급 윈도우 액션 이벤트 해제
	/// </summary>
	private void OnDeleteActionEvent()
	{
		// Must mirror every subscription in OnAddActionEvent; these are static events and would
		// otherwise keep calling this window after it goes away.
		AccPromotionBehaviour.eventPromoteAccessoryExit		-= StopLoadAccessoryPromote;
		AccPromotionBehaviour.eventPromoteAccessoryUpdate	-= OnChangeBliendActive;
		AccessoryDataMgr.eventOnChangeBliend				-= OnChangeBliendActive;
		AccessoryDataMgr.eventPromoteAccessory				-= PlayLoadAccessoryPromote;

		TouchSlotUI.eventClick								-= OnClickTouchSlot;
	}

	private void OnClickTouchSlot(TouchSlotUI _slot_ui, PointerEventData eventData)
	{
		// Touching an item in the material list offers it as material; touching the accessory slot
		// passes null, which empties the material.
		if( _slot_ui.touchSlotType == GameSlotType.TotalList_AccCardTotallist )	// 유물 승급 재료 리스트
		{
			AccessoryCardSlotUI	_slot				= _slot_ui.GetComponent<AccessoryCardSlotUI>();
			// Slots without data, such as blank scroll cells, are ignored.
			if(null != _slot && null != _slot.accessoryData)
			{
				OnAddPromoteMaterial(_slot.accessoryData);
			}
		}
		else if( _slot_ui.touchSlotType == GameSlotType.AccessorySlot )
		{
			OnAddPromoteMaterial(null);
		}
	}

	/// <summary>
	/// 유물 승급에 필요한 금액을 설정하고 표시하는 함수.
	/// </summary>
	/// <param name="nPrice">승급에 필요한 금액</param>
	private void	InitPromotePrice(int nPrice)
	{
		// The raw value is kept for later checks; only the label gets the formatted goods number.
		_nPirce	= nPrice;
		if(null != this.GoldLocalizeString)
		{
			this.GoldLocalizeString.SetCustomText(string.Format("{0}", Helper_Account.ConvertGoodsNumber(_nPirce)));
		}
	}


	/// <summary>
	/// 유물 승급에 필요한 모든 변수 초기화 함수
	/// </summary>
	private void Clear()
	{
		_promoteaccessoryData	= null;

		// Unlike InitPromotePrice this does not null-check GoldLocalizeString, so it must be
		// assigned before Init runs.
		this.GoldLocalizeString.SetCustomText(Helper_Account.ConvertGoodsNumber(0));
	}

	/// <summary>
	/// 유물 승급에 필요한 초기화 함수
	/// </summary>
	private void InitPromotionData()
	{
		// 유물 승급 리스트 초기화
		this.InitCard();
		// Subscribes to the events; each call adds handlers again, so Init needs a matching
		// OnDeleteActionEvent to avoid duplicate callbacks.
		this.OnAddActionEvent();
		
		// 유물 승급 대상 유물 정보
		this.OnAddPromoteMaterial(null);
	}

	/// <summary>
	/// 유물 승급시 이미지 활성화/비활성화 함수.
	/// </summary>
	private void	OnChangeBliendActive(bool isOK)
	{
		UIMgr.SetActive( GobliendImage, isOK );
	}

	private void SetPromtionButton()
	{
		if(null != enchantButton)
		{
			// The button and its able/disable groups follow only whether a previously promoted
			// accessory is held.
			bool	bEnable	= null != _previouspromoteaccessoryData;
			enchantButton.interactable	= bEnable;
			if(null != ableGroup)
			{
				ableGroup.SetActive(bEnable);
			}

			if(null != disableGroup)
			{
				disableGroup.SetActive(!bEnable);
			}
		}
	}

	/// <summary>
	/// The picked accessory's card and what it becomes.
	/// </summary>
	private void InitCard()
	{
		_promoteaccessoryData = AccessoryDataMgr.Instance.selectAccessoryData;
		if (null != PromotionCardSlotUi)
			PromotionCardSlotUi.Init(_promoteaccessoryData, 0, true);

		InitPromotePrice(null != _promoteaccessoryData ? _promoteaccessoryData.AccessoryScript.AccPromotePrice : 0);
	}

	/// <summary>
	/// Picks the material of the promotion (null takes it back): an accessory of the same kind,
	/// not worn, not the one promoted.
	/// </summary>
	private void OnAddPromoteMaterial(AccessoryData _material)
	{
		bool isValid = null != _material && null != _promoteaccessoryData && _material != _promoteaccessoryData
			&& !_material.IsEquipped && _material.AccessoryID == _promoteaccessoryData.AccessoryID;

		useMetrialData = isValid ? _material : null;
		_previouspromoteaccessoryData = isValid ? _promoteaccessoryData : null;

		UIMgr.SetActive(emptyslot, !isValid);
		if (null != selecttmmatrial)
		{
			UIMgr.SetActive(selecttmmatrial.gameObject, isValid);
			if (isValid)
				selecttmmatrial.Init(_material);
		}

		if (null != accessorySetUi)
		{
			GDS_ClientDefine.GDS_Accessory next = (null != _promoteaccessoryData) ? GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Accessory>(_promoteaccessoryData.AccessoryScript.NextGradeAcc) : null;
			if (null != next)
				accessorySetUi.Init(_promoteaccessoryData.AbilityInfo, next);
		}

		SetPromtionButton();
	}

	public void OnClick_Promotion()
	{
		if (AccessoryDataMgr.Instance.TryPromoteAccessory(_promoteaccessoryData, useMetrialData))
			OnChangeBliendActive(true);
	}

	private void OnDisable()
	{
		OnDeleteActionEvent();
	}
}
