using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 액터 유물 승급 리스트 관련
/// </summary>
public partial class ActorAccessoryPromotionWindow_SelectList : MonoBehaviour {

	/// <summary>
	/// 유물 리스트 스크롤
	/// </summary>
	public ScrollContent_AccessoryCardSlotUI	scrollContent;

	/// <summary>
	/// 승급 시킬 유물의 데이터
	/// </summary>
	private AccessoryData		_promoteaccessoryData	= null;

	/// <summary>
	/// Grade of the accessory being promoted.
	/// </summary>
	private int					_grade_acc				= 0;

	/// <summary>
	/// 승급 재료에 사용할 유물 목록
	/// </summary>
	private List<AccessoryData>	_promoteaccessoryMaterial	= new List<AccessoryData>();


	/// <summary>
	/// 유물 목록 초기화 함수
	/// </summary>
	public void	Init()
	{
		InitDataList();
	}

	/// <summary>
	/// 유물 리스트 클리어
	/// </summary>
	public void	Release()
	{
	}

	public void ListHasUpdate()
	{
		// Row count is the material list size, so the list must be rebuilt before this is called.
		scrollContent.TryListUpdate( _promoteaccessoryMaterial.Count );
	}

	/// <summary>
	/// The held accessories that can serve as the promotion's material: of the same kind as the
	/// picked one, not worn, not itself.
	/// </summary>
	private void InitDataList()
	{
		_promoteaccessoryData = AccessoryDataMgr.Instance.selectAccessoryData;
		_grade_acc = (null != _promoteaccessoryData) ? _promoteaccessoryData.AccessoryScript.AccGrade : 0;
		_promoteaccessoryMaterial = AccessoryDataMgr.Instance.GetAccessoryList(0).FindAll(data =>
			null != _promoteaccessoryData && data != _promoteaccessoryData && !data.IsEquipped && data.AccessoryID == _promoteaccessoryData.AccessoryID);

		if (null != scrollContent)
		{
			scrollContent.eventItemUpdate = OnScrollUpdateMaterialItem;
			ListHasUpdate();
		}
	}

	private void OnScrollUpdateMaterialItem(int _item_index, AccessoryCardSlotUI _instance)
	{
		if (null != _instance && 0 <= _item_index && _item_index < _promoteaccessoryMaterial.Count)
			_instance.Init(_promoteaccessoryMaterial[_item_index]);
	}
}
